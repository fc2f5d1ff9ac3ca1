/*
 * Read-only license views. ILicense gives the key, an evaluation flag, tags, the validity end and
 * an Advanced view. ILicenseAdvanced holds usage limits, flags, expiration, revision and IFeature
 * entries keyed by name. Obsolete members stay, hidden from editors by EditorBrowsable Never, and
 * their messages name what replaces them.
 */
namespace Jalvavel.Agent.Licensing
{
    using Jalvavel.Agent.Internal;

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Per-feature limits and dates, reached through ILicenseAdvanced.AllFeatures. Both limits and
    /// ExpirationDate are nullable, but ValidUntil is not, so it always carries a value.
    /// </summary>
    public interface IFeature : IHideObjectMembers
    {
        int? ConcurrentUsageLimit { get; }

        int? TotalUsageLimit { get; }

        [Obsolete("This Property has been renamed. Please use ExpirationDate instead (renamed for consistency; no semantic impact)")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        DateTime? EndDate { get; }

        DateTime? ExpirationDate { get; }

        DateTime ValidUntil { get; }
    }

    /// <summary>
    /// The top-level license view. Its ActivationKey is the same kind of string that
    /// IStoreLicenses.Delete and ICoreStorageServices.Delete take.
    /// </summary>
    public interface ILicense : IHideObjectMembers
    {
        string ActivationKey { get; }

        bool IsEvaluation { get; }

        [Obsolete("Removed for simplicity:- No known use cases")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        DateTime IssueDate { get; }

        [Obsolete("Removed for simplicity:- RevisionNumber should not be required and GracePeriod is enforced but should not be necessary to use directly")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        ILicenseRenewal Renewal { get; }

        ILicenseAdvanced Advanced { get; }

        IDictionary<string, string> Tags { get; }

        [Obsolete("Removed for simplicity:- The restriction is enforced (*Valid* APIs take it into account) but there are no known use cases where it is necessary to obtain this programmatically")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        DateTime ValidFrom { get; }

        DateTime ValidUntil { get; }
    }

    /// <summary>
    /// This whole interface is obsolete, but it is still the type of the hidden
    /// ILicenseAdvanced.Period, so it must stay public for that property to compile.
    /// </summary>
    [Obsolete("Removed for simplicity:- EndDate is available as Advanced.ExpirationDate and StartDate is enforced but not exposed programmatically")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface ILicensePeriod : IHideObjectMembers
    {
        [Obsolete("Removed for simplicity:- The restriction is enforced (*Valid* APIs take it into account) but there are no known use cases where it is necessary to obtain this programmatically")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        DateTime StartDate { get; }

        [Obsolete("Moved to ILicense.Advanced.ExpirationDate (for simplification purposes as StartDate is no longer exposed programmatically)")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        DateTime? EndDate { get; }
    }

    /// <summary>
    /// The limits here are nullable ints, like those on IFeature, while RevisionNumber is a plain
    /// int. AllFeatures is a method, not a property, and returns a dictionary keyed by feature
    /// name.
    /// </summary>
    public interface ILicenseAdvanced : IHideObjectMembers
    {
        IDictionary<string, IFeature> AllFeatures();

        int? ConcurrentUsageLimit { get; }

        int? TotalUsageLimit { get; }

        bool IsVirtualMachineAllowed { get; }

        bool IsServerOSDenied { get; }

        DateTime? ExpirationDate { get; }

        bool IsSubscription { get; }

        /// <summary>
        /// RevisionNumber also exists on the obsolete ILicenseRenewal, and this is the copy that
        /// stays visible to editors.
        /// </summary>
        int RevisionNumber { get; }

        [Obsolete("Removed for simplicity:- .EndDate is available as ExpirationDate and StartDate is enforced but not exposed programmatically")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        ILicensePeriod Period { get; }
    }

    /// <summary>
    /// An obsolete renewal view returned by the hidden ILicense.Renewal, which stays public for the
    /// same accessibility reason as ILicensePeriod.
    /// </summary>
    [Obsolete("Removed for simplicity:- RevisionNumber should not be required and GracePeriod is enforced but should not be necessary to use directly")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface ILicenseRenewal : IHideObjectMembers
    {
        [Obsolete("Removed for simplicity; While this is used internally, there are no known use cases for requiring this detail on a programmatic basis")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        int RevisionNumber { get; }

        [Obsolete("Removed for simplicity; period is still honored and can be inferred as: ILicense.ValidUntilDate - .Advanced.ExpirationDate")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        TimeSpan? GracePeriod { get; }
    }
}
