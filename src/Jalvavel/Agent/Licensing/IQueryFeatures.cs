/*
 * An obsolete feature query hidden from editors. Its two methods map by name to
 * IQueryLocalFeatures.Valid and ValidContains, returning a set of feature names and a membership
 * flag.
 */
namespace Jalvavel.Agent.Licensing
{
    using Jalvavel.Agent.Internal;

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    [Obsolete("This interface has been renamed. Please change your code to use the new name: IQueryLocalFeatures")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IQueryFeatures : IHideObjectMembers
    {
        [Obsolete("This method has been renamed. Please change your code to use the new name: LocalFeatures.Valid")]
        ISet<string> ValidAvailable();

        [Obsolete("This method has been renamed. Please change your code to use the new name: LocalFeatures.ValidContains")]
        bool ValidAvailableContains(string featureName);
    }
}
