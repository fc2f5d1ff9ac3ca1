/*
 * A user token view with a username and a non-nullable validity end.
 */
namespace Jalvavel.Agent.Licensing
{
    using Jalvavel.Agent.Internal;

    using System;

    public interface IUserToken : IHideObjectMembers
    {
        string Username { get; }

        DateTime ValidUntil { get; }
    }
}
