/*
 * Answers license and feature queries for one product by forwarding its product id and store type
 * ids to the core licensing services. IQueryFeatures and IQueryLocalFeatures are backed by the
 * same two service calls, so they return identical results. Filtering for renewal is the only
 * logic done in this class.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jalvavel.Agent.Internal;
using Jalvavel.Agent.Internal.CoreServices;
using Jalvavel.Agent.Licensing;

internal class LicenseQuery : IQueryLicenses, IHideObjectMembers, IQueryLocalFeatures, IQueryFeatures
{
   private readonly ICoreLicensingServices licensingServices;
   private readonly Tuple<string, string, string> productId;
   private readonly ReadOnlyCollection<Guid> storeTypeIds;
   
   internal LicenseQuery(ReadOnlyCollection<Guid> storeTypeIds, ICoreLicensingServices licensingServices, Tuple<string, string, string> productId)
   {
      this.productId = productId;
      this.storeTypeIds = storeTypeIds;
      this.licensingServices = licensingServices;
   }
   
   IEnumerable<ILicense> IQueryLicenses.All()
   {
      return this.licensingServices.All(this.storeTypeIds, this.productId);
   }
   
   IEnumerable<ILicense> IQueryLicenses.Valid()
   {
      return this.licensingServices.Valid(this.storeTypeIds, this.productId);
   }
   
   IEnumerable<ILicense> IQueryLicenses.DueForRenewalNow()
   {
      // Captured once, when the method is called, so every license in the lazily evaluated
      // sequence is compared against the same instant rather than the time of enumeration.
      DateTime moment = DateTime.Now;

      // Starts from all licenses, not only valid ones, and keeps subscriptions whose expiration
      // has passed; a license expiring exactly at moment is excluded because the comparison is
      // strict.
      return this.licensingServices.All(this.storeTypeIds, this.productId).Where(
         license => license.Advanced.IsSubscription && moment > license.Advanced.ExpirationDate);
   }
   
   ISet<string> IQueryFeatures.ValidAvailable()
   {
      return this.licensingServices.ValidFeatures(this.storeTypeIds, this.productId);
   }
   
   bool IQueryFeatures.ValidAvailableContains(string featureName)
   {
      return this.licensingServices.ValidFeaturesContains(featureName, this.storeTypeIds, this.productId);
   }
   
   ISet<string> IQueryLocalFeatures.Valid()
   {
      return this.licensingServices.ValidFeatures(this.storeTypeIds, this.productId);
   }
   
   bool IQueryLocalFeatures.ValidContains(string featureName)
   {
      return this.licensingServices.ValidFeaturesContains(featureName, this.storeTypeIds, this.productId);
   }
}
