/*
 * One entry point runs a method picked by a Guid. It takes engine parameters, an embedded-license
 * flag, a product id, store type ids, an assembly with its id, and a permutation revision, and it
 * returns an object.
 */
namespace Jalvavel.Agent.Internal.CoreServices
{
    using System;
    using System.Collections.ObjectModel;
    using System.Reflection;

    public interface ICoreExecutionServices
    {
        object ExecuteMethod(Norrovo.Engine.Execution.Internal.IExecutionEngineParams invocationParameters, Guid methodId,
            bool includeEmbeddedLicense,
            Tuple<string, string, string> productId,
            ReadOnlyCollection<Guid> storeTypeIds,
            string assemblyId, Assembly assembly, int permutationRevision);
    }
}
