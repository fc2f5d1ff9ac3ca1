/*
 * Tests product activation through the agent: key syntax, what a manual request carries, refused
 * state and keys, and how the activation address is chosen. It also checks how a refusing licence
 * server and an unreachable one are reported, and that activation can be customized only once.
 * Product(server) installs a retry policy and an attempt hook that record the attempt numbers they
 * see, so tests can count how often activation was tried.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Jalvavel.Agent.Activation;
using Jalvavel.Agent.Configuration;
using Jalvavel.Agent.Configuration.Product.Activation;
using Jalvavel.Agent.Configuration.Product.Activation.Internal;
using LicenseServer;
using Xunit;

namespace Jalvavel.Agent.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the attempts and retries lists start empty in
    /// every test.
    /// </summary>
    public class ActivationTests : AgentTest
    {
        const string Key = "ABCD-EFGH-JKLM-NPQR-STUV-WXYZ";

        readonly List<int> attempts = new List<int>();
        readonly List<int> retries = new List<int>();

        IProductContext Product(Uri server)
        {
            IProductContext product = ConfiguredProduct();
            // The retry policy records n and allows a retry while n < 2, giving at most three
            // attempts. The base URI policy sends every attempt to server.
            product.Configure(c => c.Activation.Customize(a => a
                    .WithTaggingDefault()
                    .WithTransmission(t => t
                        .WithRetryPolicy((e, n) => { retries.Add(n); return n < 2; })
                        .WithBaseUriPolicy(n => server)
                        .BeforeEachAttempt(attempt => attempts.Add(attempt.PreviousAttempts))
                        .CompleteWithDefaults())
                    .WithDeviceLabelPolicy(d => d.SetDeviceLabel("Bench"))
                    .CompleteWithDefaults())
                .CompleteWithDefaults());
            return product;
        }

        [Fact]
        public void KeysAreWellFormedAsSixGroupsOfFour()
        {
            IActivateLicenses activation = ConfiguredProduct().Activation;

            Assert.True(activation.IsWellFormedKey(Key));
            // Five groups fail the group count, and the underscore fails the letters-and-digits
            // rule.
            Assert.False(activation.IsWellFormedKey("ABCD-EFGH-JKLM-NPQR-STUV"));
            Assert.False(activation.IsWellFormedKey("ABCD-EFGH-JKLM-NPQR-STUV-WX_Z"));
        }

        [Fact]
        public void TheManualRequestCarriesTheTagsAndTheDeviceLabel()
        {
            // Each pair of the state dictionary is expected to appear as its own Tag line.
            var state = new Dictionary<string, string> { ["Edition"] = "Pro", ["Seat"] = "7" };

            string request = Product(new Uri("http://localhost/")).Activation.Advanced().CreateManualActivationRequest(Key, state);

            Assert.Contains("Key: " + Key, request);
            Assert.Contains("DeviceLabel: Bench", request);
            Assert.Contains("Tag: Edition=Pro", request);
            Assert.Contains("Tag: Seat=7", request);
        }

        [Fact]
        public void AStateThatIsNotStringPairsIsRefused()
        {
            Assert.Throws<ProductActivationConfigurationException>(() => ConfiguredProduct().Activation.Advanced().CreateDeferredRequest(Key, 42));
        }

        [Fact]
        public void AMalformedKeyIsRefusedByName()
        {
            var error = Assert.Throws<ArgumentException>(() => ConfiguredProduct().Activation.Advanced().CreateDeferredRequest("ABCD", null));

            Assert.Contains("'ABCD'", error.Message);
            Assert.Equal("activationKey", error.ParamName);
        }

        [Fact]
        public void TheAddressComesFromTheBaseUriPolicyElseFromTheScheme()
        {
            var server = new Uri("http://localhost:1234/activate");

            // The policy ignores the attempt number, so attempt 1 yields the same server.
            Assert.Equal(server, Product(server).Activation.Advanced().GenerateActivationAddress(1));
#pragma warning disable 618
            // This passes only if this fresh lookup reaches the product that Product(server)
            // configured above. Disabling warning 618 silences the obsolete-member warning for
            // ActivationUrl.
            Assert.Equal(server, AgentContext.For("stub").ProductContextFor("Product", "1.0").Activation.Advanced().ActivationUrl);
#pragma warning restore 618
            // A product with no base URI policy falls back to an address built from the scheme
            // policy, here https.
            Assert.Equal("https", AgentContext.For("stub").ProductContextFor("Other", "1.0").Activation.Advanced().GenerateActivationAddress(0).Scheme);
        }

        [Fact]
        public async Task TheLicenceServerRefusesWithItsFaultCode()
        {
            var log = new StringWriter();
            // The listener writes each request it refuses to log, and the last assertion reads
            // that log after disposal.
            using (var server = new RefusingListener(IPAddress.Loopback, 0, log))
            {
                IActivateLicenses activation = Product(server.Address).Activation;

                var error = await Assert.ThrowsAsync<ActivationServerException>(() => activation.OnlineActivateAsync(Key, null));
                Assert.Equal(RefusingListener.FaultCode, error.Code);
                // There is only one attempt because a refusal from the server is not retried. This
                // is checked now, before the two calls below add attempts of their own.
                Assert.Equal(new[] { 0 }, attempts);
#pragma warning disable 618
                Assert.Throws<ActivationServerException>(() => activation.OnlineActivate(Key));
#pragma warning restore 618
                await Assert.ThrowsAsync<ActivationServerException>(() => activation.GetCurrentLicenseRevisionAync(Key));
            }
            Assert.Contains("DeviceLabel: Bench", log.ToString());
        }

        [Fact]
        public async Task TransmissionFailuresAreRetriedUntilThePolicySaysNo()
        {
            // Starting and stopping a listener on port 0 yields a port that is then free, so
            // connecting to it fails as a transmission error.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var nothingListens = new Uri("http://" + free.LocalEndpoint + "/");
            free.Stop();

            var error = await Assert.ThrowsAsync<ActivationTransmissionException>(() => Product(nothingListens).Activation.OnlineActivateAsync(Key));

            // The policy sees n = 0 and 1 and allows a retry each time, then sees 2 and says no.
            // That makes three attempts, numbered 0 to 2 by the hook, and the error names the
            // third.
            Assert.Equal(new[] { 0, 1, 2 }, retries);
            Assert.Equal(new[] { 0, 1, 2 }, attempts);
            Assert.Contains("attempt #3", error.Message);
        }

        [Fact]
        public void ASecondProductCustomizationIsRefused()
        {
            IProductContext product = Product(new Uri("http://localhost/"));

            // Product already customized activation once, so configuring it again throws.
            Assert.Throws<InvalidOperationException>(() => product.Configure(c => c.Activation.Default().CompleteWithDefaults()));
        }
    }
}
