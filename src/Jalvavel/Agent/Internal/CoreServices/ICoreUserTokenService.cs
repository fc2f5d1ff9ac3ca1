/*
 * User token lookups scoped by store type ids and a three-part product id, where Valid and Fetch
 * each return a single IUserToken.
 */
namespace Jalvavel.Agent.Internal.CoreServices
{
    using Jalvavel.Agent.Licensing;

    using System;
    using System.Collections.ObjectModel;

    public interface ICoreUserTokenService
    {
        IUserToken Valid(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId);

        IUserToken Fetch(ReadOnlyCollection<Guid> storeTypeIds, Tuple<string, string, string> productId);
    }
}
