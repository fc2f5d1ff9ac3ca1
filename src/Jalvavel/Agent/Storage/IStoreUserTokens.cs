/*
 * A single operation that deletes a user token by username.
 */
namespace Jalvavel.Agent.Storage
{
    using Jalvavel.Agent.Internal;


    public interface IStoreUserTokens : IHideObjectMembers
    {
        void Delete(string username);
    }
}
