/*
 * Licensing queries, each scoped by store type ids and a three-part product id. They return all
 * licenses, the valid licenses, the set of valid feature names, or whether that set contains one
 * given name.
 */
namespace Jalvavel.Agent.Internal.CoreServices
{
    using Jalvavel.Agent.Licensing;

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public interface ICoreLicensingServices
    {
        IEnumerable<ILicense> All(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId);

        IEnumerable<ILicense> Valid(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId);

        ISet<string> ValidFeatures(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId);

        bool ValidFeaturesContains(string featureName, ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId);
    }
}
