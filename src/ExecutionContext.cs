using System;
using System.Collections.ObjectModel;
using System.Reflection;
using Norrovo.Engine.Execution.Internal;
using Jalvavel.Agent.Internal.CoreServices;

/// <summary>
/// Invokes protected methods through the core, passing the configured store type ids along.
/// </summary>
internal class ExecutionContext : IExecutionInvoker
{
    private readonly ICoreExecutionServices executionServices;
    private readonly ReadOnlyCollection<Guid> storeTypeIds;

    internal ExecutionContext(ReadOnlyCollection<Guid> storeTypeIds, ICoreExecutionServices executionServices)
    {
        this.storeTypeIds = storeTypeIds;
        this.executionServices = executionServices;
    }

    object IExecutionInvoker.Invoke(IExecutionEngineParams engineParams, Guid methodId, bool option, Tuple<string, string, string> storeKey, string name, Assembly assembly, int value)
    {
        return executionServices.ExecuteMethod(engineParams, methodId, option, storeKey, storeTypeIds, name, assembly, value);
    }
}
