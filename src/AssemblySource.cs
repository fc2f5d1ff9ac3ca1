/*
 * Supplies only the assembly passed to the constructor and reports no entries, so any list of
 * searched entries built from it is empty.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal class AssemblySource : IAssemblyProvider
{
    private readonly Assembly assembly;

    public AssemblySource(Assembly assembly)
    {
        this.assembly = assembly;
    }

    IEnumerable<Assembly> IAssemblyProvider.GetAssemblies()
    {
        yield return assembly;
    }

    IEnumerable<Tuple<string, string>> IAssemblyProvider.GetEntries()
    {
        yield break;
    }
}
