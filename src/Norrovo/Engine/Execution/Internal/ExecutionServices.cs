/*
 * Routes calls of protected methods into a product's execution engine. ExecuteMethod packs the
 * target, arguments and generic arguments into an InvocationContext, records the calling assembly
 * and parses the method id; ExecuteMethod2 then loads that assembly's header, picks the product
 * context for it and hands everything to the context's Invoke. Headers are cached per assembly id
 * for the life of the process.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.CompilerServices;
using Norrovo.Engine.Execution;
using Jalvavel.Agent.Internal.Contexts;

namespace Norrovo.Engine.Execution.Internal
{

    public static class ExecutionServices
    {
        /// <summary>
        /// NoInlining keeps this method as its own stack frame, so GetCallingAssembly returns the
        /// assembly that called it rather than one further up.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ExecuteMethod(object target, string methodId, string assemblyId, object[] arguments,
            Type[] genericTypeParameters, Type[] genericMethodParameters)
        {
            // Extract the caller assembly, which holds the protected method
            Assembly callerAssembly = Assembly.GetCallingAssembly();

            InvocationContext invocation = new InvocationContext(target, arguments, genericTypeParameters, genericMethodParameters);

            // The method id string must be in a format Guid accepts, or the constructor throws
            // FormatException.
            return ExecuteMethod2(invocation, new Guid(methodId), assemblyId, callerAssembly);
        }

        public static object ExecuteMethod2(IExecutionEngineParams invocationParameters, Guid methodId, string assemblyId, 
            Assembly protectedAssembly)
		{
            AgentHeader header = GetCachedHeader(assemblyId, protectedAssembly);
            // The product context is chosen by the header's permutation id together with the
            // protected assembly.
            ProductContext productContext = (ProductContext)AgentContextsInternal.Instance.GetOrCreate(header.PermutationId, protectedAssembly);
            // The store key combines the header's product name and version, so a changed header
            // maps to a different store entry.
            return productContext.Execution.Invoke(invocationParameters, methodId,
                header.IncludeEmbeddedLicense,
                productContext.BuildStoreKey(Tuple.Create(header.ProductName, header.ProductVersion)),
                assemblyId, protectedAssembly, header.PermutationRevision);
		}

        private static AgentHeader GetCachedHeader(string assemblyId, Assembly protectedAssembly)
        {
            // GetOrAdd may run the loader more than once when threads race on one id, but only one
            // header is kept; the key is the assembly id alone, so a different assembly passed
            // later with the same id gets the cached header.
            return s_cachedHeaders.GetOrAdd(assemblyId, id => ProtectedHeaderLoader.LoadHeader(id, protectedAssembly));
        }

        /// <summary>
        /// Entries are never removed here.
        /// </summary>
        static readonly ConcurrentDictionary<string, AgentHeader> s_cachedHeaders = new ConcurrentDictionary<string, AgentHeader>(1, 5);   
    }

    /// <summary>
    /// InvocationContext holds the instance, arguments and generic arguments of the method being executed.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class InvocationContext : IExecutionEngineParams, IExecutionEngineGenericArguments
    {
        readonly object _instance;
        readonly object[] _arguments;
        readonly Type[] _genericTypeParameters;
        readonly Type[] _genericMethodParameters;
        /// <summary>
        /// The only mutable field: it starts null and is set and read through the Stack property by
        /// whoever runs the call.
        /// </summary>
        IExecutionStack _stack;

        public InvocationContext(object instance, object[] arguments, Type[] genericTypeParameters, Type[] genericMethodParameters)
        {
            _instance = instance;
            _arguments = arguments;
            _genericTypeParameters = genericTypeParameters;
            _genericMethodParameters = genericMethodParameters;
        }

        /// <summary>
        /// The method data argument is ignored; the instance and argument array given at
        /// construction are returned as they are.
        /// </summary>
        public void ExtractParameters(object methodData, out object objectInstance, out object[] arguments)
        {
            objectInstance = _instance;
            arguments = _arguments;
        }

        public Type[] GenericTypeArgs => _genericTypeParameters;
	    public Type[] GenericMethodArgs => _genericMethodParameters;

	    public IExecutionStack Stack
        {
            get
            {
                return _stack;
            }
            set
            {
                _stack = value;
            }
        }
    }
}
