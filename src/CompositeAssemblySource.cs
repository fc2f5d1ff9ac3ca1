/*
 * Merges several assembly providers into one, in the order given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

internal class CompositeAssemblySource : IAssemblyProvider
{
    private readonly IEnumerable<IAssemblyProvider> sources;

    public CompositeAssemblySource(IEnumerable<IAssemblyProvider> sources)
    {
        this.sources = sources;
    }

    IEnumerable<Assembly> IAssemblyProvider.GetAssemblies()
    {
        var assemblies = new List<Assembly>();

        foreach (var source in sources)
        {
            try
            {
                // AddRange enumerates each source's result inside the try. A
                // MissingMethodException thrown during lazy loading is therefore also caught, and
                // that source is skipped. Other exceptions propagate.
                assemblies.AddRange(source.GetAssemblies());
            }
            catch (MissingMethodException)
            {
                continue;
            }
        }

        return assemblies;
    }

    IEnumerable<Tuple<string, string>> IAssemblyProvider.GetEntries()
    {
        // Entries are combined lazily with no exception handling, so one failing source fails the
        // whole enumeration.
        return sources.SelectMany(_ => _.GetEntries());
    }
}
