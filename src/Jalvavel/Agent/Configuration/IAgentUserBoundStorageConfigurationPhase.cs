/*
 * A single step turns off user-bound storage and returns the distributors configuration phase.
 */
namespace Jalvavel.Agent.Configuration
{
    using Jalvavel.Agent.Internal;

    public interface IAgentUserBoundStorageConfigurationPhase : IHideObjectMembers
    {
        IAgentDistributorsConfigurationPhase DisableUserBoundStorage();
    }
}
