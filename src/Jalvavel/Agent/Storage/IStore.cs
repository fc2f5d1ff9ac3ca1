/*
 * A store view with a name and string-keyed metadata, and the type passed to challenge handlers.
 */
namespace Jalvavel.Agent.Storage
{
    using Jalvavel.Agent.Internal;

    using System.Collections.Generic;

    public interface IStore : IHideObjectMembers
    {
        string Name { get; }

        IDictionary<string, string> Metadata { get; }
    }
}
