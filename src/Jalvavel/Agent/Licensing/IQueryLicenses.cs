/*
 * Parameterless license queries that return all licenses, the valid ones, and those due for
 * renewal now.
 */
namespace Jalvavel.Agent.Licensing
{
    using Jalvavel.Agent.Internal;

    using System.Collections.Generic;

    public interface IQueryLicenses : IHideObjectMembers
    {
        IEnumerable<ILicense> All();

        IEnumerable<ILicense> Valid();

        IEnumerable<ILicense> DueForRenewalNow();
    }
}
