/*
 * Offers two lookups, Fetch and Valid, each passing the bound store type ids and product id to the
 * user token service and returning its single token.
 */
using System;
using System.Collections.ObjectModel;
using Jalvavel.Agent.Activation;
using Jalvavel.Agent.Internal;
using Jalvavel.Agent.Internal.CoreServices;
using Jalvavel.Agent.Licensing;

/// <summary>
/// Binds a product id and its store type ids to the user token service for fetching tokens.
/// </summary>
internal class UserTokenQuery : IQueryUserTokens, IHideObjectMembers
{
   private readonly ICoreUserTokenService userTokenService;
   private readonly Tuple<string, string, string> productId;
   private readonly ReadOnlyCollection<Guid> storeTypeIds;
   
   internal UserTokenQuery(ReadOnlyCollection<Guid> storeTypeIds, ICoreUserTokenService userTokenService, Tuple<string, string, string> productId)
   {
      this.productId = productId;
      this.storeTypeIds = storeTypeIds;
      this.userTokenService = userTokenService;
   }
   
   IUserToken IQueryUserTokens.Fetch()
   {
      // No filtering happens here: whatever token the service returns, including null, is passed
      // through unchanged.
      return this.userTokenService.Fetch(this.storeTypeIds, this.productId);
   }
   
   IUserToken IQueryUserTokens.Valid()
   {
      return this.userTokenService.Valid(this.storeTypeIds, this.productId);
   }
}
