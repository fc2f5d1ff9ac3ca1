namespace Jalvavel.Agent.Configuration.Product.Activation
{
    using Jalvavel.Agent.Internal;

    using System;

    /// <summary>
    /// The retry policy receives the exception and the number of earlier attempts and returns
    /// whether to try again; returning false ends the retries.
    /// </summary>
    public interface IProductActivationTransmissionCommenceConfigurationPhase : IHideObjectMembers
    {
        IProductActivationTransmissionEndpointConfigurationPhase WithRetryPolicy(Func<Exception, int, bool> shouldRetryAfterExceptionWithPreviousAttempts);
    }

    /// <summary>
    /// Endpoint phase; it is left through the WithBaseUriPolicy and WithSchemePolicy extensions,
    /// or through the default extensions.
    /// </summary>
    public interface IProductActivationTransmissionEndpointConfigurationPhase : IHideObjectMembers
    {
    }
}
