/// <summary>
/// Holds the fixed English messages used when a license activation fails, with one constant per
/// cause: activation limit reached, expired or disabled license, single-machine or custom-tag
/// reactivation mismatch, unauthorized subscription renewal, unsupported runtime, wrong product,
/// zero or several linked license stores, and a distributor license requested from a
/// non-distributor runtime.
/// </summary>
internal static class ActivationErrors
    {
    public const string MaxActivationsExceeded = "Maximum number of activations exceeded for the provided key.";

    public const string LicenseExpired = "The License associated with the provided key has Expired.";

    public const string LicenseDisabled = "The License associated with the provided key is Disabled.";

    public const string SingleMachineLicenseViolation =
        "The license associated with the provided key is a Single Machine License. Reactivations of this license are only permitted on the machine on which it was first activated.";

    public const string CustomTagMismatch =
        "The license being activated has unmatched Custom Tag constraints. Reactivations of this license are only permitted on matching machine environments.";

    public const string SubscriptionRenewalNotAuthorized =
        "The subscription license being renewed has not yet been authorized for renewal.";

    public const string UnsupportedRuntimeVersion =
        "The license being activated is not supported by this version of the runtime assemblies.";

    public const string WrongProductLicense =
        "The License associated with the provided Activation Key is not for the expected product.";

    /// <summary>
    /// The two linked-store messages cover opposite counts: this one for zero compatible stores,
    /// and MultipleLinkedStores for more than one, where no single store can be chosen.
    /// </summary>
    public const string LinkedStoreMissing =
        "The license being activated is of type Linked, but no compatible license stores have been detected.";

    public const string MultipleLinkedStores =
        "The license being activated is of type Linked, but multiple compatible license stores have been detected, and as such it was not possible to select a matching store.";

    public const string DistributorRuntimeRequired =
        "The license associated with the provided key is for a Distributor license, but the request was not sent from a Distributor runtime.";
    }
