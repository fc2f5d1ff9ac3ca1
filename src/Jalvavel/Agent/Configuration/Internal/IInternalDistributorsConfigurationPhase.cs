/*
 * WithDistributorBaseUri returns this same phase, so it can be chained. WithNamedUser and
 * DisableDistributors move on to the embedded licenses phase, while DisableCheckout returns the
 * public distributors phase.
 */
namespace Jalvavel.Agent.Configuration.Internal
{
    using System;

    public interface IInternalDistributorsConfigurationPhase
    {
        IInternalDistributorsConfigurationPhase WithDistributorBaseUri(Func<Uri> selectBaseUri);

        IAgentEmbeddedLicensesConfigurationPhase WithNamedUser(Func<string> namedUserDiscovery);

        IAgentEmbeddedLicensesConfigurationPhase DisableDistributors();

        IAgentDistributorsConfigurationPhase DisableCheckout();
    }
}
