/*
 * Forwards each store operation to the core storage services, together with the product id and
 * store type ids captured at construction. One object implements several interfaces, and the
 * Configuration extension relies on that when it casts an IStoreLicenses to
 * IInternalConfigurationStores. Initialize, Uninitialize and Verify map one to one onto the
 * service's initialization calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Jalvavel.Agent.Configuration;
using Jalvavel.Agent.Internal;
using Jalvavel.Agent.Internal.CoreServices;
using Jalvavel.Agent.Storage;
using Jalvavel.Agent.Storage.Internal;

/// <summary>
/// Binds one product id and its store type ids to the core storage services, so each call forwards
/// them without the caller repeating them.
/// </summary>
internal class StoreFacade : IStoreLicenses, IHideObjectMembers, IInitializeStores, IInternalConfigurationStores, IStoreUserTokens
{
   private readonly ICoreStorageServices storageServices;
   private readonly Tuple<string, string, string> productId;
   private readonly ReadOnlyCollection<Guid> storeTypeIds;
   
   internal StoreFacade(ReadOnlyCollection<Guid> storeTypeIds, ICoreStorageServices storageServices, Tuple<string, string, string> productId)
   {
      this.productId = productId;
      this.storeTypeIds = storeTypeIds;
      this.storageServices = storageServices;
   }
   
   IEnumerable<IStore> IStoreLicenses.All()
   {
      return this.storageServices.All(this.storeTypeIds, this.productId);
   }
   
   /// <summary>
   /// Returns configuration-store views through a separate service call, not the IStore sequence
   /// that the IStoreLicenses view returns.
   /// </summary>
   IEnumerable<IInternalConfigurationStore> IInternalConfigurationStores.All()
   {
      return this.storageServices.ConfigurationStores(this.storeTypeIds, this.productId);
   }
   
   void IStoreLicenses.Delete(string activationKey)
   {
      if (activationKey == null)
      {
         throw new ArgumentNullException("activationKey");
      }

      // Removes the license for the given key within the bound product and store types.
      this.storageServices.Delete(activationKey, this.storeTypeIds, this.productId);
   }
   
   void IStoreLicenses.Install(byte[] licenseBlob)
   {
      if (licenseBlob == null)
      {
         throw new ArgumentNullException("licenseBlob");
      }

      // Only null is rejected here; an empty or malformed blob is left for the service to handle.
      this.storageServices.AddLicenseBlob(licenseBlob, this.storeTypeIds, this.productId);
   }
   
   /// <summary>
   /// Handlers are attached directly to the service's event, so they stay attached for the
   /// service's lifetime unless they are removed through this accessor.
   /// </summary>
   event EventHandler IStoreLicenses.LicenseInstalled
   {
      add
      {
         this.storageServices.LicenseInstalled += value;
      }

      remove
      {
         this.storageServices.LicenseInstalled -= value;
      }
   }
   
   /// <summary>
   /// Unlike the other deletes, a null username is not checked here and goes to the service
   /// unchanged.
   /// </summary>
   void IStoreUserTokens.Delete(string username)
   {
      this.storageServices.DeleteUserTokenBlob(username, this.storeTypeIds, this.productId);
   }
   
   void IInitializeStores.Initialize()
   {
      this.storageServices.Initialize(this.storeTypeIds, this.productId);
   }
   
   void IInitializeStores.Uninitialize()
   {
      this.storageServices.Uninitialize(this.storeTypeIds, this.productId);
   }
   
   void IInitializeStores.Verify()
   {
      this.storageServices.VerifyInitialized(this.storeTypeIds, this.productId);
   }
}
