/*
 * Configures "stub" with file-system stores under a fresh temporary root. The tests check listing,
 * initialization and removal against the folders on disk. Each store keeps a product's data in
 * root/store/vendor/product/version, as Folder builds it.
 */
using System;
using System.IO;
using System.Linq;
using Jalvavel.Agent.Configuration;
using Jalvavel.Agent.Configuration.Internal;
using Jalvavel.Agent.Storage;
using Jalvavel.Agent.Storage.Internal;
using Xunit;

namespace Jalvavel.Agent.Tests
{
    public class StoreTests : AgentTest, IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps runs apart, and Dispose deletes the whole tree.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "jalvavel-tests-" + Guid.NewGuid().ToString("N"));
        string initialized;

        IProductContext Product()
        {
            IAgentContext agent = AgentContext.For("stub");
            // The hardware-bound callback records the folder it is given in initialized. The
            // challenge handler returns each challenge unchanged.
            agent.Configure(q => q
                .DisableLocalStore().AsInternalHardwareBoundPhase().WithHardwareBoundStorage(Path.Combine(root, "local"), folder => initialized = folder.FullName, () => "custom")
                .AsInternalRemovablePhase().WithDiscovery(() => new[] { Path.Combine(root, "usb") }).WithChallengeHandler((store, challenge) => challenge)
                .NextPhase().InternalCompleteWithDefaults());
            return agent.ProductContextFor("Product", "1.0");
        }

        string Folder(string store)
        {
            return Path.Combine(root, store, "Stub Vendor", "Product", "1.0");
        }

        [Fact]
        public void AllListsTheHardwareBoundAndEachDiscoveredRemovableStore()
        {
            // ToDictionary throws on a repeated key, so each store name must appear only once.
            var stores = Product().Stores.All().ToDictionary(store => store.Name, store => store.Metadata["Path"]);

            Assert.Equal(Folder("local"), stores["Hardware-bound"]);
            Assert.Equal(Folder("usb"), stores["Removable"]);
        }

        [Fact]
        public void InitializeThenVerifyThenUninitialize()
        {
            IInitializeStores stores = Product().Stores.Initialization();
            // Verify fails until Initialize has created the folders.
            Assert.Throws<InvalidStorageException>(() => stores.Verify());

            stores.Initialize();

            Assert.Equal(Folder("local"), initialized);
            Assert.True(Directory.Exists(Folder("usb")));
            stores.Verify();
            stores.Uninitialize();
            Assert.False(Directory.Exists(Folder("local")));
            Assert.Throws<InvalidStorageException>(() => stores.Verify());
        }

        [Fact]
        public void UninitializeRefusesAStoreHoldingAFile()
        {
            IProductContext product = Product();
            product.Stores.Initialization().Initialize();
            // The first configuration store is the hardware-bound one, as the path check below
            // shows.
            IInternalConfigurationStore local = product.Stores.Configuration().All().First();
            string folder = local.GetFolder("data");
            Assert.Equal(Path.Combine(Folder("local"), "data"), folder);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "licence"), "kept");

            // Uninitialize throws while a file sits in the store and leaves the file in place.
            Assert.Throws<StoreNotEmptyException>(() => product.Stores.Initialization().Uninitialize());
            Assert.True(File.Exists(Path.Combine(folder, "licence")));
        }

        /// <summary>
        /// Because the class names IDisposable again, the interface maps to this method rather than
        /// the base one. base.Dispose clears the contexts before the folders are deleted.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            if (Directory.Exists(root)) Directory.Delete(root, true);
        }
    }
}
