// Stand-in for the vendor's permuted core (permutation id "stub"): the licence stores. One store per
// configured store type id: the hardware-bound and removable ones are folders for
// vendor/product/version, the cloud and distributor ones list what they were configured with and
// hold nothing. No blob passes as a licence here.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Composition;
using System.IO;
using System.Linq;
using Jalvavel.Agent.Internal.CoreServices;
using Jalvavel.Agent.Storage;
using Jalvavel.Agent.Storage.Internal;

namespace Jalvavel.Agent.Stub
{
    [Export("ICoreStorageServices", typeof(object))]
    [ExportMetadata("PermutationId", Permutation.Id)]
    public class StorageServices : ICoreStorageServices
    {
        static readonly Guid HardwareBound = new Guid("7B2F9415-CF57-495F-9FCF-C980110DE3E8");
        static readonly Guid Removable = new Guid("76D6F7E7-9ACD-43BF-9AB2-DEEC25BA83E0");
        static readonly Guid Cloud = new Guid("0905BBCA-20C7-4ACC-967C-5747D2A89AAB");
        static readonly Guid Distributor = new Guid("2B5AD4A2-52B8-4CBA-9A06-F1FFA3542C44");

        // Core parameters, imported by name from the agent's CoreParameters exports.
        [Import("srp")] public object srp { get; set; }
        [Import("dia")] public object dia { get; set; }
        [Import("dd")] public object dd { get; set; }
        [Import("ab")] public object ab { get; set; }
        [Import("gsi")] public object gsi { get; set; }
        [Import("gu")] public object gu { get; set; }
        [Import("nu")] public object nu { get; set; }

        // Never raised: no blob is installed.
        public event EventHandler LicenseInstalled { add { } remove { } }

        internal IEnumerable<Store> Stores(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId)
        {
            string productFolder = Path.Combine(productId.Item1, productId.Item2, productId.Item3);
            foreach (Guid storeTypeId in storeTypeIds)
            {
                if (storeTypeId == HardwareBound)
                {
                    yield return new Store("Hardware-bound", Path.Combine((string)srp, productFolder));
                }
                else if (storeTypeId == Removable)
                {
                    foreach (string path in ((Func<IEnumerable<string>>)dd)())
                    {
                        yield return new Store("Removable", Path.Combine(path, productFolder));
                    }
                }
                else if (storeTypeId == Cloud)
                {
                    var cloud = new Store("Cloud", null);
                    if (gsi != null) cloud.Metadata["Id"] = ((Func<string>)gsi)();
                    if (ab != null) cloud.Metadata["Container"] = ((Func<Tuple<object, string>>)ab)().Item2;
                    yield return cloud;
                }
                else if (storeTypeId == Distributor)
                {
                    var distributor = new Store("Distributor", null);
                    distributor.Metadata["BaseUri"] = ((Func<Uri>)gu)().ToString();
                    if (nu != null) distributor.Metadata["NamedUser"] = ((Func<string>)nu)();
                    yield return distributor;
                }
            }
        }

        IEnumerable<Store> Folders(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId)
        {
            return Stores(storeTypeIds, productId).Where(store => store.Folder != null);
        }

        public IEnumerable<IStore> All(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId)
        {
            return Stores(storeTypeIds, productId).ToList();
        }

        public IEnumerable<IInternalConfigurationStore> ConfigurationStores(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId)
        {
            return Folders(storeTypeIds, productId).ToList();
        }

        public void AddLicenseBlob(byte[] blob, ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId)
        {
            // Only a licence the vendor's licence server issued for this environment installs.
            throw new LicenseTargetEnvironmentMismatchException();
        }

        public void Delete(string activationKey, ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId)
        {
            throw new LicenseNotFoundException(activationKey, productId);
        }

        public void Initialize(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId)
        {
            foreach (Store store in Folders(storeTypeIds, productId))
            {
                DirectoryInfo folder = Directory.CreateDirectory(store.Folder);
                if (store.Name == "Hardware-bound" && dia != null)
                {
                    ((Action<DirectoryInfo>)dia)(folder);
                }
            }
        }

        public void Uninitialize(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId)
        {
            foreach (Store store in Folders(storeTypeIds, productId).Where(store => Directory.Exists(store.Folder)))
            {
                if (Directory.EnumerateFiles(store.Folder, "*", SearchOption.AllDirectories).Any())
                {
                    throw new StoreNotEmptyException(store.Name, productId);
                }
                Directory.Delete(store.Folder, true);
            }
        }

        public void VerifyInitialized(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId)
        {
            foreach (Store store in Folders(storeTypeIds, productId).Where(store => !Directory.Exists(store.Folder)))
            {
                throw new InvalidStorageException("The " + store.Name + " store at '" + store.Folder + "' has not been initialized", productId);
            }
        }

        public void AddUserTokenBlob(byte[] blob, ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId)
        {
            throw new NotSupportedException();
        }

        public void DeleteUserTokenBlob(string username, ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId)
        {
            throw new UserTokenNotFoundException(username, productId);
        }
    }

    /// <summary>
    /// A store as the agent lists it; Folder is null for a store that holds no folder here.
    /// </summary>
    internal class Store : IStore, IInternalConfigurationStore
    {
        public Store(string name, string folder)
        {
            Name = name;
            Folder = folder;
            Metadata = new Dictionary<string, string>();
            if (folder != null) Metadata["Path"] = folder;
        }

        public string Name { get; }

        public string Folder { get; }

        public IDictionary<string, string> Metadata { get; }

        public string GetFolder(string name)
        {
            return Path.Combine(Folder, name);
        }
    }
}
