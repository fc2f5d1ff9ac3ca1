/*
 * Builds an agent configuration by passing a chain of phase objects to a caller-supplied composer.
 * Every phase in the chain wraps the one ConfigurationStore created for the call, so that store is
 * the only shared state. With… steps write store type ids or named core parameters into it, while
 * Disable… and Next… steps only construct the next phase. The phases run in a fixed order:
 * commence, hardware-bound storage, external storage (with removable discovery and challenge
 * handling inside it), cloud storage, user-bound storage, distributors, embedded licenses, and
 * finally the empty completed phase. Because the store rejects duplicates, each id or parameter
 * can be written only once per configuration.
 */
using System;
using Jalvavel.Agent.Configuration;
using Jalvavel.Agent.Configuration.Internal;

static class ConfigurationBuilder
    {
    /// <summary>
    /// Returns the filled store itself. The completed phase the composer returns carries no data
    /// and is discarded, so only the writes made along the chain count.
    /// </summary>
    public static IConfigurationData ConfigureAgent(Func<IAgentCommenceConfigurationPhase, IAgentCompletedConfigurationPhase> composer)
        {
        return ConfigurationFactory.CreateConfiguration(store => 
            {
            // Every phase handed out from here wraps this one store, so writes made in any later
            // phase reach the same configuration.
            composer(new AgentCommenceConfigurationPhase(store));
            });
        }

    /// <summary>
    /// First phase: it either goes straight to external storage or stops at hardware-bound storage,
    /// and its internal With… methods write to the store before returning.
    /// </summary>
    internal class AgentCommenceConfigurationPhase : IAgentCommenceConfigurationPhase
        {
        readonly ConfigurationFactory.ConfigurationStore store;

        internal AgentCommenceConfigurationPhase(ConfigurationFactory.ConfigurationStore configurationStore)
            {
            store = configurationStore;
            }

        /// <summary>
        /// Skips hardware-bound configuration entirely. The hardware-bound phase is created only to
        /// step on to external storage, and nothing is recorded.
        /// </summary>
        IAgentExternalStorageConfigurationPhase IAgentCommenceConfigurationPhase.DisableLocalBoundStorage()
            {
            return NextHardwareBoundPhase().NextExternalStoragePhase();
            }

        IAgentHardwareBoundStorageConfigurationPhase IAgentCommenceConfigurationPhase.DisableLocalStore()
            {
            return NextHardwareBoundPhase();
            }

        /// <summary>
        /// Returns a fresh phase object over the same store, so the caller can keep chaining; a
        /// repeated id throws InvalidOperationException from the store.
        /// </summary>
        internal AgentCommenceConfigurationPhase WithStoreTypeId(Guid storeTypeId)
            {
            store.AddStoreTypeId(storeTypeId);

            return new AgentCommenceConfigurationPhase(store);
            }

        internal AgentCommenceConfigurationPhase WithCoreParameter(string name, object value)
            {
            store.AddCoreParameter(name, value);

            return new AgentCommenceConfigurationPhase(store);
            }

        internal AgentHardwareBoundStorageConfigurationPhase NextHardwareBoundPhase()
            {
            return new AgentHardwareBoundStorageConfigurationPhase(store);
            }
        }

    internal class AgentHardwareBoundStorageConfigurationPhase : IAgentHardwareBoundStorageConfigurationPhase, IInternalHardwareBoundStorageConfigurationPhase
        {
        readonly ConfigurationFactory.ConfigurationStore store;

        internal AgentHardwareBoundStorageConfigurationPhase(ConfigurationFactory.ConfigurationStore configurationStore)
            {
            store = configurationStore;
            }

        internal AgentHardwareBoundStorageConfigurationPhase WithStoreTypeId(Guid storeTypeId)
            {
            store.AddStoreTypeId(storeTypeId);

            return new AgentHardwareBoundStorageConfigurationPhase(store);
            }

        internal AgentHardwareBoundStorageConfigurationPhase WithCoreParameter(string name, object value)
            {
            store.AddCoreParameter(name, value);

            return new AgentHardwareBoundStorageConfigurationPhase(store);
            }

        IAgentExternalStorageConfigurationPhase IAgentHardwareBoundStorageConfigurationPhase.DisableHardwareBoundStorage()
            {
            return NextExternalStoragePhase();
            }

        /// <summary>
        /// Writes "srp", "dia" and "gcv" and then the hardware-bound store type id, in that order.
        /// A second call fails on "srp" because the name already exists, before any other write
        /// happens. Null arguments are stored as null values.
        /// </summary>
        IAgentExternalStorageConfigurationPhase IInternalHardwareBoundStorageConfigurationPhase.
        WithHardwareBoundStorage(string rootPath, Action<System.IO.DirectoryInfo> initialize, Func<string> generateCustomValue)
            {
            WithCoreParameter("srp", rootPath);
            WithCoreParameter("dia", initialize);
            WithCoreParameter("gcv", generateCustomValue);

            WithStoreTypeId(new Guid("7B2F9415-CF57-495F-9FCF-C980110DE3E8"));

            return NextExternalStoragePhase();
            }

        internal AgentExternalStorageConfigurationPhase NextExternalStoragePhase()
            {
            return new AgentExternalStorageConfigurationPhase(store);
            }
        }

    /// <summary>
    /// External storage phase. It also serves the removable-discovery and challenge-handler
    /// sub-steps by returning itself for those interfaces, so one object spans three steps.
    /// </summary>
    internal class AgentExternalStorageConfigurationPhase : IAgentExternalStorageConfigurationPhase,
        IInternalChallengeConfigurationPhase, IInternalRemovableConfigurationPhase
        {
        readonly ConfigurationFactory.ConfigurationStore store;

        internal AgentExternalStorageConfigurationPhase(ConfigurationFactory.ConfigurationStore configurationStore)
            {
            store = configurationStore;
            }


        IAgentEmbeddedLicensesConfigurationPhase IAgentExternalStorageConfigurationPhase.DisableExternalStorage()
            {
            // Skips the cloud, user-bound and distributor phases without writing anything.
            // NextPhase on the distributors phase calls DisableDistributor, which lands on
            // embedded licenses.
            return NextCloudStoragePhase().NextUserBoundStoragePhase().NextDistributorsPhase().NextPhase();
            }

        IAgentCloudStorageConfigurationPhase IAgentExternalStorageConfigurationPhase.DisableRemovableStorage()
            {
            // Runs the internal removable skip and then the challenge skip, neither of which
            // writes anything, and ends at the cloud phase.
            return ((IInternalRemovableConfigurationPhase) this).DisableRemovableStorage().DisableChallengeHandling();
            }

        internal AgentCloudStorageConfigurationPhase NextCloudStoragePhase()
            {
            return new AgentCloudStorageConfigurationPhase(store);
            }
        
        IInternalChallengeConfigurationPhase IInternalRemovableConfigurationPhase.WithDiscovery(Func<System.Collections.Generic.IEnumerable<string>> discover)
            {
            // Adds the removable store type id and the "dd" discovery delegate; calling
            // WithDiscovery twice throws on the duplicate id.
            store.AddStoreTypeId(new Guid("76D6F7E7-9ACD-43BF-9AB2-DEEC25BA83E0"));
            store.AddCoreParameter("dd", discover);

            return this; // still not fully configured. should still ask for challenge handler
            }

        IInternalChallengeConfigurationPhase IInternalRemovableConfigurationPhase.DisableRemovableStorage()
            {
            return this;
            }

        /// <summary>
        /// Stores the "ch" delegate and returns the cloud phase typed by its internal interface,
        /// whereas DisableChallengeHandling returns the public cloud interface.
        /// </summary>
        IInternalCloudStorageConfigurationPhase IInternalChallengeConfigurationPhase.WithChallengeHandler(Func<Jalvavel.Agent.Storage.IStore, byte[], byte[]> handler)
            {
            store.AddCoreParameter("ch", handler);

            return NextCloudStoragePhase();
            }

        IAgentCloudStorageConfigurationPhase IInternalChallengeConfigurationPhase.DisableChallengeHandling()
            {
            return NextCloudStoragePhase();
            }

        }

    /// <summary>
    /// Cloud phase: WithAzureStorage and WithCustomId return this same object, so they can precede
    /// WithCloudStore, which adds the cloud store type id and moves on to user-bound storage.
    /// </summary>
    internal class AgentCloudStorageConfigurationPhase : IAgentCloudStorageConfigurationPhase, IInternalCloudStorageConfigurationPhase
        {
        readonly ConfigurationFactory.ConfigurationStore store;

        internal AgentCloudStorageConfigurationPhase(ConfigurationFactory.ConfigurationStore configurationStore)
            {
            store = configurationStore;
            }

        internal AgentUserBoundStorageConfigurationPhase NextUserBoundStoragePhase()
            {
            return new AgentUserBoundStorageConfigurationPhase(store);
            }

        IAgentUserBoundStorageConfigurationPhase IAgentCloudStorageConfigurationPhase.DisableCloudStorage()
            {
            return NextUserBoundStoragePhase();
            }

        IAgentUserBoundStorageConfigurationPhase IInternalCloudStorageConfigurationPhase.WithCloudStore()
            {
            store.AddStoreTypeId(new Guid("0905BBCA-20C7-4ACC-967C-5747D2A89AAB"));

            return NextUserBoundStoragePhase();
            }

        /// <summary>
        /// Each of these two parameters can be written only once; a second call throws from the
        /// store.
        /// </summary>
        IInternalCloudStorageConfigurationPhase IInternalCloudStorageConfigurationPhase.WithAzureStorage(Func<Tuple<object, string>> azureBlobStorageConfiguration)
            {
            store.AddCoreParameter("ab", azureBlobStorageConfiguration);

            return this;
            }

        IInternalCloudStorageConfigurationPhase IInternalCloudStorageConfigurationPhase.WithCustomId(Func<string> generateStoreId)
            {
            store.AddCoreParameter("gsi", generateStoreId);

            return this;
            }
        }

    /// <summary>
    /// User-bound phase: only DisableUserBoundStorage is public, and the internal With… methods
    /// return new user-bound phases over the same store.
    /// </summary>
    internal class AgentUserBoundStorageConfigurationPhase : IAgentUserBoundStorageConfigurationPhase
        {
        readonly ConfigurationFactory.ConfigurationStore store;

        public AgentUserBoundStorageConfigurationPhase(ConfigurationFactory.ConfigurationStore configurationStore)
            {
            store = configurationStore;
            }

        IAgentDistributorsConfigurationPhase IAgentUserBoundStorageConfigurationPhase.DisableUserBoundStorage()
            {
            return NextDistributorsPhase();
            }

        internal IAgentUserBoundStorageConfigurationPhase WithStoreTypeId(Guid storeTypeId)
            {
            store.AddStoreTypeId(storeTypeId);

            return new AgentUserBoundStorageConfigurationPhase(store);
            }

        internal IAgentUserBoundStorageConfigurationPhase WithCoreParameter(string name, object value)
            {
            store.AddCoreParameter(name, value);

            return new AgentUserBoundStorageConfigurationPhase(store);
            }

        internal AgentDistributorsConfigurationPhase NextDistributorsPhase()
            {
            return new AgentDistributorsConfigurationPhase(store);
            }
        }

    /// <summary>
    /// Distributors phase: DisableCheckout and WithDistributorBaseUri return this object for
    /// further chaining, while WithNamedUser or DisableDistributors moves on to embedded licenses.
    /// </summary>
    internal class AgentDistributorsConfigurationPhase : IAgentDistributorsConfigurationPhase, IInternalDistributorsConfigurationPhase
        {
        readonly ConfigurationFactory.ConfigurationStore store;

        internal AgentDistributorsConfigurationPhase(ConfigurationFactory.ConfigurationStore configurationStore)
            {
            store = configurationStore;
            }

        IAgentEmbeddedLicensesConfigurationPhase IAgentDistributorsConfigurationPhase.DisableDistributor()
            {
            return ((IInternalDistributorsConfigurationPhase) this).DisableDistributors();
            }

        IAgentDistributorsConfigurationPhase IInternalDistributorsConfigurationPhase.DisableCheckout()
            {
            // Records the flag "dc" as true; a second call throws because the name already exists.
            store.AddCoreParameter("dc", true);

            return this;
            }

        IInternalDistributorsConfigurationPhase IInternalDistributorsConfigurationPhase.WithDistributorBaseUri(Func<Uri> selectBaseUri)
            {
            // Writes the distributor store type id before "gu", so a repeated call fails on the id
            // and leaves "gu" unchanged.
            store.AddStoreTypeId(new Guid("2B5AD4A2-52B8-4CBA-9A06-F1FFA3542C44"));

            store.AddCoreParameter("gu", selectBaseUri);

            return this; // still not fully configured. should still ask for named user
            }

        IAgentEmbeddedLicensesConfigurationPhase IInternalDistributorsConfigurationPhase.WithNamedUser(Func<string> namedUserDiscovery)
            {
            store.AddCoreParameter("nu", namedUserDiscovery);

            return NextEmbeddedLicensesPhase();
            }

        IAgentEmbeddedLicensesConfigurationPhase IInternalDistributorsConfigurationPhase.DisableDistributors()
            {
            // Writes nothing, so any "gu" or "dc" value already stored stays in the configuration.
            return NextEmbeddedLicensesPhase();
            }

        AgentEmbeddedLicensesConfigurationPhase NextEmbeddedLicensesPhase()
            {
            return new AgentEmbeddedLicensesConfigurationPhase(store);
            }
        }

    /// <summary>
    /// Last real step: both methods end the chain, and only DisableEmbeddedLicenses writes a
    /// parameter.
    /// </summary>
    class AgentEmbeddedLicensesConfigurationPhase : IAgentEmbeddedLicensesConfigurationPhase
        {
        readonly ConfigurationFactory.ConfigurationStore store;

        internal AgentEmbeddedLicensesConfigurationPhase(ConfigurationFactory.ConfigurationStore configurationStore)
            {
            store = configurationStore;
            }

        IAgentCompletedConfigurationPhase IAgentEmbeddedLicensesConfigurationPhase.WithEmbeddedLicensesAutoDetected()
            {
            return Complete();
            }

        IAgentCompletedConfigurationPhase IAgentEmbeddedLicensesConfigurationPhase.DisableEmbeddedLicenses()
            {
            store.AddCoreParameter("DisableEmbeddedLicenses", true);

            return Complete();
            }

        /// <summary>
        /// The completed phase holds no reference to the store, so nothing can be added through it
        /// after this point.
        /// </summary>
        static AgentCompletedConfigurationPhase Complete()
            {
            return new AgentCompletedConfigurationPhase();
            }
        }

    class AgentCompletedConfigurationPhase : IAgentCompletedConfigurationPhase
        {
        public AgentCompletedConfigurationPhase()
            {
            }
        }
    }
