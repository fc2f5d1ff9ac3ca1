/*
 * Each test drives one permutation context through the configuration chain and checks when it
 * counts as configured. A context is configured either by one explicit Configure call or with
 * defaults on first read of its vendor data, and any later Configure throws
 * InvalidOperationException. A configuration that fails leaves the context unconfigured. A product
 * context can only be taken after configuration. The "nocore" permutation configures like "stub"
 * but fails once licences are read.
 */
using System;
using System.IO;
using Jalvavel.Agent.Configuration;
using Jalvavel.Agent.Configuration.Internal;
using Jalvavel.Agent.Internal;
using Xunit;

namespace Jalvavel.Agent.Tests
{
    public class ConfigurationTests : AgentTest
    {
        [Fact]
        public void PublicChainConfiguresOnceAndRefusesASecondConfigure()
        {
            IAgentContext agent = AgentContext.For("stub");
            Assert.False(agent.IsConfigured());

            agent.Configure(q => q.DisableLocalBoundStorage().DisableExternalStorage().WithEmbeddedLicensesAutoDetected());

            Assert.True(agent.IsConfigured());
            // Asking for "STUB" must see the configuration made through "stub", so the test
            // expects permutation lookup to ignore case.
            Assert.True(AgentContext.For("STUB").IsConfigured());
            var error = Assert.Throws<InvalidOperationException>(() => agent.Configure(q => q.DisableLocalStore().CompleteWithDefaults()));
            Assert.Contains("Configure may only be called once", error.Message);
        }

        [Fact]
        public void FirstUseWithoutConfigureConfiguresWithDefaults()
        {
            IAgentContext agent = AgentContext.For("stub");

            // Reading VendorName before any Configure call configures the context with defaults,
            // which is why IsConfigured is true and Configure is refused below.
            Assert.Equal("Stub Vendor", agent.VendorName);
            Assert.Equal("stub", agent.PermutationId);
            Assert.Equal("AgentContext( Vendor='Stub Vendor'; PermutationId='stub')", agent.ToString());
            Assert.True(agent.IsConfigured());
            Assert.Throws<InvalidOperationException>(() => agent.Configure(q => q.DisableLocalStore().CompleteWithDefaults()));
        }

        [Fact]
        public void ProductContextForIsRefusedBeforeConfigure()
        {
            var error = Assert.Throws<InvalidOperationException>(() => AgentContext.For("stub").ProductContextFor("Product", "1.0"));
            Assert.Contains("has not yet been configured", error.Message);
        }

        [Fact]
        public void InternalExtensionsConfigureEveryStoreKind()
        {
            IAgentContext agent = AgentContext.For("nocore");

            // Walks every phase of the internal chain in one call: a hardware-bound folder,
            // removable discovery with a challenge handler, a cloud store with a custom id, then a
            // distributor URI and a named user.
            agent.Configure(q => q
                .DisableLocalStore().AsInternalHardwareBoundPhase().WithHardwareBoundStorage(Path.GetTempPath(), directory => { }, () => "custom")
                .AsInternalRemovablePhase().WithDiscovery(() => new[] { Path.GetTempPath() }).WithChallengeHandler((store, challenge) => challenge)
                .WithCustomId(() => "cloud-id").WithCloudStore()
                .NextPhase().WithDistributorBaseUri(() => new Uri("http://localhost/")).WithNamedUser(() => "user")
                .DisableEmbeddedLicenses());

            Assert.True(agent.IsConfigured());
        }

        [Fact]
        public void ADuplicateStoreTypeIdInOneConfigurationIsRefused()
        {
            var id = Guid.NewGuid();

            Assert.Throws<InvalidOperationException>(() => AgentContext.For("nocore").Configure(q => q
                .WithStoreTypeId(id).WithStoreTypeId(id).InternalCompleteWithDefaults()));
            // The throw from the repeated WithStoreTypeId must leave no partial configuration
            // behind.
            Assert.False(AgentContext.For("nocore").IsConfigured());
        }

        [Fact]
        public void APermutationWithNoCoreIsReportedWhenLicensesAreFirstUsed()
        {
            IAgentContext agent = AgentContext.For("nocore");
            agent.Configure(q => q.DisableLocalBoundStorage().DisableExternalStorage().WithEmbeddedLicensesAutoDetected());
            IProductContext product = agent.ProductContextFor("Product", "1.0");

            // Configure and ProductContextFor both succeed here. Only the first licence query
            // looks for the core assembly, and its error names the missing file.
            var error = Assert.Throws<CoreServicesNotFoundException>(() => product.Licenses.All());
            Assert.Contains("Jalvavel.Agent.nocore.dll", error.Message);
        }
    }
}
