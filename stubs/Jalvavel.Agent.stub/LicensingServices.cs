// Stand-in for the vendor's permuted core (permutation id "stub"): licences, features, user tokens
// and anchors. Only the vendor's licence server makes licences, and its stand-in refuses every
// request, so none is held here and every query finds none.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Composition;
using System.Linq;
using Jalvavel.Agent.Internal.CoreServices;
using Jalvavel.Agent.Licensing;
using Jalvavel.Agent.Storage.Internal;

namespace Jalvavel.Agent.Stub
{
    [Export("ICoreLicensingServices", typeof(object))]
    [ExportMetadata("PermutationId", Permutation.Id)]
    public class LicensingServices : ICoreLicensingServices
    {
        public IEnumerable<ILicense> All(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId)
        {
            return Enumerable.Empty<ILicense>();
        }

        public IEnumerable<ILicense> Valid(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId)
        {
            return Enumerable.Empty<ILicense>();
        }

        public ISet<string> ValidFeatures(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId)
        {
            return new HashSet<string>();
        }

        public bool ValidFeaturesContains(string featureName, ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId)
        {
            return ValidFeatures(storeTypeIds, productId).Contains(featureName);
        }
    }

    [Export("ICoreUserTokenService", typeof(object))]
    [ExportMetadata("PermutationId", Permutation.Id)]
    public class UserTokenService : ICoreUserTokenService
    {
        public IUserToken Valid(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId)
        {
            return null;
        }

        public IUserToken Fetch(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId)
        {
            return null;
        }
    }

    [Export("ICoreAnchoringServices", typeof(object))]
    [ExportMetadata("PermutationId", Permutation.Id)]
    public class AnchoringServices : ICoreAnchoringServices
    {
        public void AddAnchorBlob(byte[] blob, string rootPath)
        {
            throw new InvalidAnchorLicenseException("The anchor blob is not an anchor licence issued by the vendor's licence server.");
        }
    }
}
