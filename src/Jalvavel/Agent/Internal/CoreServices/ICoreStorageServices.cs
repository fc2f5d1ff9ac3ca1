/*
 * Storage operations, each scoped by store type ids and a three-part product id. They list stores
 * and configuration stores, add license or user token blobs, and delete by activation key or by
 * username. Initialize, Uninitialize and VerifyInitialized form the lifecycle that
 * IInitializeStores exposes without parameters.
 */
namespace Jalvavel.Agent.Internal.CoreServices
{
    using Jalvavel.Agent.Storage;
    using Jalvavel.Agent.Storage.Internal;

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public interface ICoreStorageServices
    {
        IEnumerable<IStore> All(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId);

        IEnumerable<IInternalConfigurationStore> ConfigurationStores(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId);

        void AddLicenseBlob(byte[] blob, ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId);

        void Delete(string activationKey, ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId);

        void Initialize(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId);

        void Uninitialize(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId);

        void VerifyInitialized(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId);

        /// <summary>
        /// Uses a plain EventHandler, so subscribers get only the sender and an EventArgs, with no
        /// data about the license that was installed.
        /// </summary>
        event EventHandler LicenseInstalled;

        void AddUserTokenBlob(byte[] blob, ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId);

        void DeleteUserTokenBlob(string username, ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId);
    }
}
