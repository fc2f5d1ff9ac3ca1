/*
 * Adapts the execution invoker interface onto the core execution services. Invoke forwards every
 * argument unchanged to ExecuteMethod and adds the store type ids fixed at construction, which
 * ProductContext takes from the agent configuration.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using Norrovo.Engine.Execution.Internal;
using Jalvavel.Agent.Internal.CoreServices;

internal class ExecutionContext : IExecutionInvoker
{
    private readonly ICoreExecutionServices executionServices;
    private readonly ReadOnlyCollection<Guid> storeTypeIds;

    internal ExecutionContext(ReadOnlyCollection<Guid> storeTypeIds, ICoreExecutionServices executionServices)
    {
        this.storeTypeIds = storeTypeIds;
        this.executionServices = executionServices;
    }

    object IExecutionInvoker.Invoke(IExecutionEngineParams engineParams, Guid methodId, bool includeEmbeddedLicense, Tuple<string, string, string> productId, string assemblyId, Assembly assembly, int permutationRevision)
    {
        // The result of ExecuteMethod is returned as is, and its exceptions are not caught.
        return executionServices.ExecuteMethod(engineParams, methodId, includeEmbeddedLicense, productId, storeTypeIds, assemblyId, assembly, permutationRevision);
    }
}
