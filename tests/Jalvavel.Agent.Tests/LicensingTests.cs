/*
 * Runs queries against a configured product that holds no licences, user tokens or anchors. Each
 * query returns empty or null, and each change is refused with its own exception type. A core
 * service is also resolved through the extension resolver.
 */
using System;
using System.Linq;
using Jalvavel.Agent.Configuration;
using Jalvavel.Agent.Configuration.Internal;
using Jalvavel.Agent.Internal;
using Jalvavel.Agent.Internal.Contexts;
using Jalvavel.Agent.Internal.CoreServices;
using Jalvavel.Agent.Storage;
using Jalvavel.Agent.Storage.Internal;
using Xunit;

namespace Jalvavel.Agent.Tests
{
    public class LicensingTests : AgentTest
    {
        [Fact]
        public void ABlobIsNotInstalledAndNoLicenceOrFeatureIsFound()
        {
            IProductContext product = ConfiguredProduct();

            // The three-byte blob is rejected as a target-environment mismatch and nothing is
            // installed, so every list below is empty.
            Assert.Throws<LicenseTargetEnvironmentMismatchException>(() => product.Stores.Install(new byte[] { 1, 2, 3 }));

            Assert.Equal("Product", product.ProductName);
            Assert.Equal("1.0", product.ProductVersion);
            Assert.Empty(product.Licenses.All());
            Assert.Empty(product.Licenses.Valid());
            Assert.Empty(product.Licenses.DueForRenewalNow());
            Assert.Empty(product.LocalFeatures.Valid());
            Assert.False(product.LocalFeatures.ValidContains("Execute"));
#pragma warning disable 618
            Assert.False(product.Features.ValidAvailableContains("Execute"));
#pragma warning restore 618
        }

        [Fact]
        public void DeleteOfAnUnknownKeyIsRefused()
        {
            var error = Assert.Throws<LicenseNotFoundException>(() => ConfiguredProduct().Stores.Delete("AAAA-BBBB"));
            // The message quotes vendor, product and version, each in double quotes and separated
            // by slashes.
            Assert.Contains("\"Stub Vendor\"/\"Product\"/\"1.0\"", error.Message);
        }

        [Fact]
        public void NoUserTokenIsHeldAndDeleteIsRefused()
        {
            IProductContext product = ConfiguredProduct();

            Assert.Null(product.UserTokens.Fetch());
            Assert.Null(product.UserTokens.Valid());
            Assert.Throws<UserTokenNotFoundException>(() => product.UserTokenStore.Delete("user"));
        }

        [Fact]
        public void AnAnchorBlobIsRefused()
        {
            Assert.Throws<InvalidAnchorLicenseException>(() => AgentContext.For("stub").Anchors().AddAnchorBlob(new byte[] { 1 }, "root"));
        }

        [Fact]
        public void ExtensionServicesResolveFromTheCore()
        {
            IProductContext product = ConfiguredProduct();

            // A product context can be cast to IExtensionServiceResolver. The "permutation"
            // service comes from the core and reports the same vendor as the context.
            var permutation = ((IExtensionServiceResolver)product).Resolve<ICorePermutationServices>("permutation");
            Assert.Equal("Stub Vendor", permutation.FetchVendorName());
            var error = Assert.Throws<ExtensionServiceNotFoundException>(() => ((IExtensionServiceResolver)AgentContext.For("stub")).Resolve<IDisposable>("unknown"));
            Assert.Contains("'unknown'", error.Message);
        }
    }
}
