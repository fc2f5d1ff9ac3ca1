using System;
using System.Collections.ObjectModel;
using Jalvavel.Agent.Activation;
using Jalvavel.Agent.Internal;
using Jalvavel.Agent.Internal.CoreServices;
using Jalvavel.Agent.Licensing;

/// <summary>
/// Binds a product id and permutation set to the user token service for fetching tokens.
/// </summary>
internal class UserTokenQuery : IQueryUserTokens, IHideObjectMembers
{
   private readonly ICoreUserTokenService userTokenService;
   private readonly Tuple<string, string, string> productId;
   private readonly ReadOnlyCollection<Guid> permutationIds;
   
   internal UserTokenQuery(ReadOnlyCollection<Guid> permutationIds, ICoreUserTokenService userTokenService, Tuple<string, string, string> productId)
   {
      this.productId = productId;
      this.permutationIds = permutationIds;
      this.userTokenService = userTokenService;
   }
   
   IUserToken IQueryUserTokens.Fetch()
   {
      return this.userTokenService.Fetch(this.permutationIds, this.productId);
   }
   
   /// <summary>
   /// Validity is decided by the service; Fetch returns the stored token without that check.
   /// </summary>
   IUserToken IQueryUserTokens.Valid()
   {
      return this.userTokenService.Valid(this.permutationIds, this.productId);
   }
}
