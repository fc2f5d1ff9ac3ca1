/*
 * Resolves parts from a System.Composition container, matching each export by the requested type's
 * simple name and a PermutationId metadata value. The container is built lazily from the
 * provider's assemblies on the first resolution. The constructor also publishes coreParameters to
 * the static CoreParameters.PopulatedCoreParameters. Every failure is rewrapped with the searched
 * entry names.
 */
using System;
using System.Collections.Generic;
using System.Composition.Hosting;
using System.Composition.Hosting.Core;
using System.Linq;
using Jalvavel.Agent.Configuration.Internal;

internal class ExportResolver : IDisposable
{
    private readonly string permutationId;
    private readonly IAssemblyProvider source;
    private readonly Lazy<CompositionHost> host;

    public ExportResolver(string permutationId, IEnumerable<Tuple<string, object>> coreParameters, IAssemblyProvider source)
    {
        this.permutationId = permutationId;
        this.source = source;
        // This is a static slot, so the parameters from the most recently constructed resolver are
        // the ones visible there.
        CoreParameters.PopulatedCoreParameters = coreParameters;
        host = new Lazy<CompositionHost>(() =>
        {
            IEnumerable<System.Reflection.Assembly> assemblies = source.GetAssemblies();
            ContainerConfiguration configuration = new ContainerConfiguration().WithAssemblies(assemblies);
            return configuration.CreateContainer();
        });
    }

    public T Resolve<T>()
    {
        return ResolveWithPermutation<T>(permutationId);
    }

    internal T ResolveWithPermutation<T>(string permutationId)
    {
        try
        {
            var metadata = new Dictionary<string, object>();
            metadata.Add("PermutationId", permutationId);
            // The contract name is T's simple name, for example "IStore" for T = IStore. The
            // export is requested as object and then cast, so a wrong type also lands in the catch
            // below.
            return (T)host.Value.GetExport(new CompositionContract(typeof(object), typeof(T).Name, metadata));
        }
        catch (Exception ex)
        {
            // The message lists distinct entry names (Item1) along with the full exception and its
            // inner exception.
            throw new InvalidOperationException(string.Format(
                "Could not resolve '{0}' Directories Searched[{1} {2}] , {3}, Inner Exception {4} ",
                typeof(T).FullName,
                Environment.NewLine,
                string.Join(", ", source.GetEntries().Distinct().Select(entry => entry.Item1)),
                ex,
                ex.InnerException));
        }
    }

    public void Dispose()
    {
        // Disposes the container only if one was built; otherwise it avoids building a container
        // just to dispose it.
        if (host.IsValueCreated)
        {
            host.Value.Dispose();
        }
    }
}
