using System;
using Jalvavel.Agent.Configuration.Cloud;
using Jalvavel.Agent.Configuration.Distributors;
using Jalvavel.Agent.Configuration.Distributors.Internal;

namespace Jalvavel.Agent.Configuration.Internal {
    
    /// <summary>
    /// Extensions to allow configuration of the agent to access phases
    /// that are not publically visible
    /// </summary>
    public static class AgentInternalCloudStoargeConfigurationInternalExtensions {

        /// <summary>
        /// Moves from the internal cloud storage phase to the internal distributors phase.
        /// </summary>
        public static IInternalDistributorsConfigurationPhase NextPhase(this IInternalCloudStorageConfigurationPhase that) {
            // An extension method can be called on a null reference, so null is rejected here.
            if (that == null) {
                throw new ArgumentNullException(nameof(that));
            }

            return that.AsCloudStoragePhaseImplementation().AsInternalDistributorsPhase();
        }

        /// <summary>
        /// Disables cloud storage and completes the configuration with defaults.
        /// </summary>
        public static IAgentCompletedConfigurationPhase InternalCompleteWithDefaults(this IAgentCloudStorageConfigurationPhase that) {
            if (that == null) {
                throw new ArgumentNullException(nameof(that));
            }

            // Cloud storage is disabled first, so completion applies defaults with it off.
            return that
                .DisableCloudStorage()
                .CompleteWithDefaults();
        }

        static AgentConfigurator.CloudStoragePhase AsCloudStoragePhaseImplementation(this IInternalCloudStorageConfigurationPhase that) {
            if (that == null) {
                throw new ArgumentNullException(nameof(that));
            }

            // Only phases built by AgentConfigurator pass this cast. Any other implementation of
            // the interface throws InvalidCastException.
            return (AgentConfigurator.CloudStoragePhase)that;
        }

        /// <summary>
        /// As internal cloud storage phase.
        /// </summary>
        public static IInternalCloudStorageConfigurationPhase AsInternalCloudStoragePhase(this IAgentCloudStorageConfigurationPhase that) {
            if (that == null) {
                throw new ArgumentNullException(nameof(that));
            }

            // This throws InvalidCastException when the public phase does not also implement the
            // internal interface. The next call further requires the concrete AgentConfigurator
            // type, and the same object comes back.
            var subject = (IInternalCloudStorageConfigurationPhase)that;
            return subject.AsCloudStoragePhaseImplementation();
        }
    }
}
