/*
 * Public extension methods that reach the internal steps of the agent configuration chain by
 * casting each public phase interface back to its concrete ConfigurationBuilder class. Each public
 * method first rejects a null receiver with ArgumentNullException naming "that", and a phase
 * object from any other implementation fails the cast with InvalidCastException. NextPhase moves
 * one phase forward without writing to the store, With… methods write ids or parameters into the
 * shared store, As… methods expose the internal interfaces, and InternalCompleteWithDefaults
 * finishes the chain from the given phase.
 */
using System;

namespace Jalvavel.Agent.Configuration.Internal
    {
    public static class AgentCommenceConfigurationPhaseInternalExtensions
        {
        public static IAgentHardwareBoundStorageConfigurationPhase NextPhase(this IAgentCommenceConfigurationPhase that)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }

            // Same target as DisableLocalStore: the hardware-bound phase over the same store, with
            // nothing recorded.
            return that.ToCommencePhase().NextHardwareBoundPhase();
            }

        public static IAgentCompletedConfigurationPhase InternalCompleteWithDefaults(this IAgentCommenceConfigurationPhase that)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }

            // Traced: hardware-bound phase, then DisableHardwareBoundStorage, then
            // DisableExternalStorage (which skips the cloud, user-bound and distributor phases),
            // then embedded licenses auto-detected; no id or parameter is written.
            return that.NextPhase().InternalCompleteWithDefaults();
            }

        public static IAgentCommenceConfigurationPhase WithStoreTypeId(this IAgentCommenceConfigurationPhase that, Guid storeTypeId)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }

            // Returns a new commence phase over the same store; adding an id already present
            // throws InvalidOperationException from the store.
            return that.ToCommencePhase().WithStoreTypeId(storeTypeId);
            }

        public static IAgentCommenceConfigurationPhase WithCoreParameter(this IAgentCommenceConfigurationPhase that, string name,
            object value)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }

            // A null value is stored as given, but a null or repeated name makes the store throw.
            return that.ToCommencePhase().WithCoreParameter(name, value);
            }

        // Internal, infrastructure use.

        static ConfigurationBuilder.AgentCommenceConfigurationPhase ToCommencePhase(this IAgentCommenceConfigurationPhase phase)
            {
            // Works only for objects created by ConfigurationBuilder; any other
            // IAgentCommenceConfigurationPhase throws InvalidCastException here.
            return (ConfigurationBuilder.AgentCommenceConfigurationPhase) phase;
            }
        }

    public static class AgentHardwareBoundStorageConfigurationPhaseInternalExtensions
        {
        public static IAgentExternalStorageConfigurationPhase NextPhase(this IAgentHardwareBoundStorageConfigurationPhase that)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }

            // Equivalent to DisableHardwareBoundStorage: returns the external storage phase with
            // nothing recorded.
            return that.ToHardwareBoundPhase().NextExternalStoragePhase();
            }

        public static IAgentCompletedConfigurationPhase InternalCompleteWithDefaults(this IAgentHardwareBoundStorageConfigurationPhase that)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }

            return that.DisableHardwareBoundStorage().DisableExternalStorage().InternalCompleteWithDefaults();
            }

        public static IAgentHardwareBoundStorageConfigurationPhase WithCoreParameter(this IAgentHardwareBoundStorageConfigurationPhase that,
            string name,
            object value)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }

            return that.ToHardwareBoundPhase().WithCoreParameter(name, value);
            }

        // Internal, infrastructure use only

        static ConfigurationBuilder.AgentHardwareBoundStorageConfigurationPhase ToHardwareBoundPhase(this IAgentHardwareBoundStorageConfigurationPhase phase)
            {
            return (ConfigurationBuilder.AgentHardwareBoundStorageConfigurationPhase) phase;
            }



        public static IInternalHardwareBoundStorageConfigurationPhase AsInternalHardwareBoundPhase(this IAgentHardwareBoundStorageConfigurationPhase that)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }
            // The concrete class also implements IInternalHardwareBoundStorageConfigurationPhase,
            // which gives access to WithHardwareBoundStorage.
            return that.ToHardwareBoundPhase();
            }
        }

    public static class AgentExternalStorageConfigurationPhaseInternalExtensions
        {
        public static IInternalCloudStorageConfigurationPhase NextPhase(this IAgentExternalStorageConfigurationPhase that)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }

            // Skips removable discovery and challenge handling without recording anything. It
            // returns the cloud phase typed by its internal interface, so WithCloudStore,
            // WithAzureStorage and WithCustomId stay reachable; DisableRemovableStorage reaches
            // the same phase but typed by the public interface.
            return that.ToExternalStoragePhase().NextCloudStoragePhase();
            }

        public static IAgentCompletedConfigurationPhase InternalCompleteWithDefaults(this IAgentExternalStorageConfigurationPhase that)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }

            // DisableExternalStorage goes straight to the embedded licenses phase, so no cloud,
            // user-bound or distributor setting is recorded.
            return that.DisableExternalStorage().InternalCompleteWithDefaults();
            }

        public static IInternalRemovableConfigurationPhase AsInternalRemovablePhase(this IAgentExternalStorageConfigurationPhase that)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }
            // The concrete external phase implements IInternalRemovableConfigurationPhase,
            // exposing WithDiscovery and the internal DisableRemovableStorage.
            return that.ToExternalStoragePhase();
            }

        // Internal infrastructure only.

        static ConfigurationBuilder.AgentExternalStorageConfigurationPhase ToExternalStoragePhase(this IAgentExternalStorageConfigurationPhase phase)
            {
            return (ConfigurationBuilder.AgentExternalStorageConfigurationPhase) phase;
            }
        }

    public static class AgentInternalCloudStorageConfigurationInternalExtensions
        {
        public static IAgentUserBoundStorageConfigurationPhase NextPhase(this IInternalCloudStorageConfigurationPhase that)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }
            // Moves on without WithCloudStore, so the cloud store type id is not added even if
            // WithAzureStorage or WithCustomId already wrote their parameters.
            return that.ToCloudStoragePhase().NextUserBoundStoragePhase();
            }

        public static IAgentCompletedConfigurationPhase InternalCompleteWithDefaults(this IAgentCloudStorageConfigurationPhase that)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }

            return that.DisableCloudStorage().InternalCompleteWithDefaults();
            }

        // Internal, infrastructure use only.

        static ConfigurationBuilder.AgentCloudStorageConfigurationPhase ToCloudStoragePhase(this IInternalCloudStorageConfigurationPhase phase)
            {
            if (phase == null)
                {
                throw new ArgumentNullException("that");
                }
            return (ConfigurationBuilder.AgentCloudStorageConfigurationPhase) phase;
            }



        public static IInternalCloudStorageConfigurationPhase AsInternalCloudStoragePhase(this IAgentCloudStorageConfigurationPhase that)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }
            // AgentCloudStorageConfigurationPhase implements both cloud interfaces, so this cast
            // succeeds for builder-created phases, and the helper's cast then returns the same
            // object.
            IInternalCloudStorageConfigurationPhase cloud = (IInternalCloudStorageConfigurationPhase) that;
            return cloud.ToCloudStoragePhase();
            }
        }

    public static class AgentInternalUserBoundStorageConfigurationInternalExtensions
        {
        public static IInternalDistributorsConfigurationPhase NextPhase(this IAgentUserBoundStorageConfigurationPhase that)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }

            return that.ToUserBoundStoragePhase().NextDistributorsPhase();
            }

        public static IAgentCompletedConfigurationPhase InternalCompleteWithDefaults(this IAgentUserBoundStorageConfigurationPhase that)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }

            return that.DisableUserBoundStorage().CompleteWithDefaults();
            }

        // Internal, infrastructure use only.
        static ConfigurationBuilder.AgentUserBoundStorageConfigurationPhase ToUserBoundStoragePhase(this IAgentUserBoundStorageConfigurationPhase phase)
            {
            return (ConfigurationBuilder.AgentUserBoundStorageConfigurationPhase) phase;
            }

        public static IAgentUserBoundStorageConfigurationPhase WithCoreParameter(this IAgentUserBoundStorageConfigurationPhase that, string name, object value)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }

            // Returns a new user-bound phase over the same store; a duplicate name throws from the
            // store.
            return that.ToUserBoundStoragePhase().WithCoreParameter(name, value);
            }

        public static IAgentUserBoundStorageConfigurationPhase WithStoreTypeId(this IAgentUserBoundStorageConfigurationPhase that, Guid storeTypeId)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }

            return that.ToUserBoundStoragePhase().WithStoreTypeId(storeTypeId);
            }
        }

    public static class AgentInternalDistributorsConfigurationPhaseInternalExtensions
        {
        public static IAgentEmbeddedLicensesConfigurationPhase NextPhase(this IInternalDistributorsConfigurationPhase that)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }

            // The builder's distributors phase implements both interfaces, so this cast works for
            // it. DisableDistributor then reaches the embedded licenses phase without recording
            // anything, leaving any earlier "gu", "nu" or "dc" values in place.
            IAgentDistributorsConfigurationPhase distributors = (IAgentDistributorsConfigurationPhase) that;

            return distributors.DisableDistributor();
            }


        public static IAgentCompletedConfigurationPhase InternalCompleteWithDefaults(this IInternalDistributorsConfigurationPhase that)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }

            // Traced: DisableDistributor, then WithEmbeddedLicensesAutoDetected, so no further
            // parameter is added.
            return that.NextPhase().InternalCompleteWithDefaults();
            }


        public static IAgentDistributorsConfigurationPhase AsImpl(this IInternalDistributorsConfigurationPhase that)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }

            // Returns the same object, now typed by its public interface so that
            // DisableDistributor can be called on it.
            return (ConfigurationBuilder.AgentDistributorsConfigurationPhase) that;
            }
        }

    public static class AgentEmbeddedLicensesConfigurationPhaseInternalExtensions
        {
        public static IAgentCompletedConfigurationPhase InternalCompleteWithDefaults(this IAgentEmbeddedLicensesConfigurationPhase that)
            {
            if (that == null)
                {
                throw new ArgumentNullException("that");
                }

            // Auto-detection writes nothing, whereas DisableEmbeddedLicenses would store the
            // "DisableEmbeddedLicenses" parameter.
            return that.WithEmbeddedLicensesAutoDetected();
            }
        }
    }
