using System;
using System.Collections.Concurrent;
using System.Reflection;
using Jalvavel.Agent.Configuration;
using Jalvavel.Agent.Configuration.Internal;
using Jalvavel.Agent.Internal.CoreServices;

namespace Jalvavel.Agent.Internal.Contexts
{
    /// <summary>
    /// Process-wide registry of product contexts, one per id, compared case-insensitively.
    /// </summary>
    public sealed class AgentContextsInternal: IDisposable
    {
        private readonly ConcurrentDictionary<string, IProductContextInternal> contexts;

        private AgentContextsInternal()
        {
            // Concurrency level 1 and capacity 1: few ids and little contention are expected.
            contexts = new ConcurrentDictionary<string, IProductContextInternal>(1, 1, StringComparer.OrdinalIgnoreCase);
        }

        public static AgentContextsInternal Instance => InstanceHolder.instance;

        internal bool Contains(string id)
        {
            return contexts.ContainsKey(id);
        }

        /// <summary>
        /// Creates a default-configured context on first use; under a race the factory may run more
        /// than once, but only one result is stored and a losing context is disposed.
        /// </summary>
        internal IProductContextInternal GetOrCreate(string id, Assembly assembly)
        {
            IProductContextInternal created = null;
            var context = contexts.GetOrAdd(id, key => created = CreateDefaultContext(key, assembly));
            if (created != null && created != context)
            {
                created.Dispose();
            }
            return context;
        }

        private static IProductContextInternal CreateDefaultContext(string id, Assembly assembly)
        {
            // default to Agent-internal customize approach.
            return CreateContext(id, phase => phase.InternalCompleteWithDefaults(), assembly);
        }

        /// <summary>
        /// Customization must precede any GetOrCreate for the id, or registration fails.
        /// </summary>
        internal void Customize(string id, Func<IAgentCommenceConfigurationPhase, IAgentCompletedConfigurationPhase> configure, Assembly assembly)
        {
            Register(id, CreateContext(id, configure, assembly));
        }

        private static ProductContext CreateContext(string id, Func<IAgentCommenceConfigurationPhase, IAgentCompletedConfigurationPhase> configure, Assembly assembly)
        {
            return new ProductContext(id, assembly, ConfigurationBuilder.ConfigureAgent(configure));
        }

        /// <summary>
        /// The first registration wins; a rejected context is disposed here so its service locator
        /// is not leaked.
        /// </summary>
        internal void Register(string id, IProductContextInternal context)
        {
            if (!contexts.TryAdd(id, context))
            {
                context.Dispose();

                throw new InvalidOperationException("Cannot re-Customize for id: " + id + "; Please ensure you apply your customizations only once, at startup.");
            }
        }

        /// <summary>
        /// Contexts are cleared before disposal so none is handed out while being disposed.
        /// </summary>
        public void Dispose()
        {
            // Clear the ConcurrentDictionary, capture the items and then dispose all the items.
            var all = contexts.Values;

            contexts.Clear();

            foreach (var context in all)
            {
                context.Dispose();
            }
        }

        /// <summary>
        /// Nested holder delays creating the singleton until Instance is first read.
        /// </summary>
        private static class InstanceHolder
        {
            // Explicit static constructor to tell compiler not to mark type as beforefieldinit.
            static InstanceHolder()
            {
            }

            internal static readonly AgentContextsInternal instance = new AgentContextsInternal();
        }
    }
}
