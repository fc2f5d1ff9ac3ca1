using Jalvavel.Agent.Internal;

namespace Jalvavel.Agent.Configuration
    {
    /// <summary>
    /// Provides a way to configure the top-level Agent Context.
    /// </summary>
    public interface IAgentCloudStorageConfigurationPhase : IHideObjectMembers
        {
        /// <summary>
        /// Disables Cloud Storage.
        /// </summary>
        IAgentUserBoundStorageConfigurationPhase DisableCloudStorage();
        }

    /// <summary>
    /// Provides a way to configure the top-level Agent Context.
    /// </summary>
    public interface IAgentCommenceConfigurationPhase : IHideObjectMembers
        {
        /// <summary>
        /// Disables the local bound storage, skipping the hardware bound storage configuration.
        /// </summary>
        IAgentExternalStorageConfigurationPhase DisableLocalBoundStorage();

        /// <summary>
        /// Disables the local store action.
        /// </summary>
        IAgentHardwareBoundStorageConfigurationPhase DisableLocalStore();
        }

    /// <summary>
    /// Provides a way to configure the top-level Agent Context.
    /// </summary>
    public interface IAgentDistributorsConfigurationPhase : IHideObjectMembers
        {
        /// <summary>
        /// Disables operation of the distributor runtime.
        /// </summary>
        IAgentEmbeddedLicensesConfigurationPhase DisableDistributor();
        }

    /// <summary>
    /// Provides a way to configure the top-level Agent Context.
    /// </summary>
    public interface IAgentEmbeddedLicensesConfigurationPhase : IHideObjectMembers
        {
        /// <summary>
        /// Records the "DisableEmbeddedLicenses" flag and completes the configuration.
        /// </summary>
        IAgentCompletedConfigurationPhase DisableEmbeddedLicenses();

        /// <summary>
        /// Completes without recording anything, so embedded licenses remain auto-detected.
        /// </summary>
        IAgentCompletedConfigurationPhase WithEmbeddedLicensesAutoDetected();
        }

    /// <summary>
    /// End marker of the agent configuration chain; it carries no members.
    /// </summary>
    public interface IAgentCompletedConfigurationPhase : IHideObjectMembers
        {
        }

    /// <summary>
    /// Provides a way to configure the top-level Agent Context.
    /// </summary>
    public interface IAgentExternalStorageConfigurationPhase : IHideObjectMembers
        {
        /// <summary>
        /// Ends storage configuration early, skipping cloud, user-bound and distributors.
        /// </summary>
        IAgentEmbeddedLicensesConfigurationPhase DisableExternalStorage();
        
        /// <summary>
        /// Also disables challenge handling and continues to the cloud phase.
        /// </summary>
        IAgentCloudStorageConfigurationPhase DisableRemovableStorage();
        }

    /// <summary>
    /// Provides a way to configure the top-level Agent Context.
    /// </summary>
    public interface IAgentHardwareBoundStorageConfigurationPhase : IHideObjectMembers
        {
        /// <summary>
        /// Adds no store id and moves on to external storage.
        /// </summary>
        IAgentExternalStorageConfigurationPhase DisableHardwareBoundStorage();
        }
    }
