/*
 * Local feature queries: the set of valid feature names, and a membership test for one name.
 */
namespace Jalvavel.Agent.Licensing
{
    using Jalvavel.Agent.Internal;

    using System.Collections.Generic;

    public interface IQueryLocalFeatures : IHideObjectMembers
    {
        ISet<string> Valid();

        bool ValidContains(string featureName);
    }
}
