/*
 * Parameterless user token queries, each returning a single IUserToken.
 */
namespace Jalvavel.Agent.Licensing
{
    using Jalvavel.Agent.Internal;

    public interface IQueryUserTokens : IHideObjectMembers
    {
        IUserToken Valid();

        IUserToken Fetch();
    }
}
