/*
 * Creates a ServiceLocator that searches a DefaultAssemblySource built from the permutation id and
 * associated assembly.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal class ServiceLocatorFactory
{
    public ServiceLocator CreateLocator(string permutationId, Assembly associatedAssembly, IEnumerable<Tuple<string, object>> coreParameters)
    {
        return new ServiceLocator(permutationId, coreParameters, new DefaultAssemblySource(permutationId, associatedAssembly));
    }
}
