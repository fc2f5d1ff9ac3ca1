/*
 * The last internal step either auto-detects or disables embedded licenses, and both lead to the
 * completed configuration phase.
 */
namespace Jalvavel.Agent.Configuration.Internal
{
    using Jalvavel.Agent.Internal;

    public interface IInternalEmbeddedLicensesConfigurationPhase : IHideObjectMembers
    {
        IAgentCompletedConfigurationPhase WithEmbeddedLicensesAutoDetected();

        IAgentCompletedConfigurationPhase DisableEmbeddedLicenses();
    }
}
