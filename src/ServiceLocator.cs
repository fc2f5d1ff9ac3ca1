/*
 * Wraps an ExportResolver keyed by the versioned permutation id and turns resolution failures into
 * typed exceptions. The plain id is kept for those exceptions, and the versioned form is rebuilt
 * each time one is thrown. Disposing the locator disposes the resolver and its container, if one
 * was built.
 */
using System;
using System.Collections.Generic;
using Jalvavel.Agent.Internal;
using Jalvavel.Agent.Internal.Contexts;

internal class ServiceLocator : IDisposable
{
    private readonly ExportResolver resolver;
    private readonly string permutationId;

    private ServiceLocator(ExportResolver resolver, string permutationId)
    {
        this.permutationId = permutationId;
        this.resolver = resolver;
    }

    public ServiceLocator(string permutationId, IEnumerable<Tuple<string, object>> coreParameters, IAssemblyProvider source)
        : this(new ExportResolver(PermutationIdBuilder.ToPermutationId(permutationId), coreParameters, source), permutationId)
    {
    }

    public T ResolveService<T>()
    {
        try
        {
            return resolver.Resolve<T>();
        }
        catch (Exception ex)
        {
            // A message starting with "Blocked" selects the blocked exception; any other failure
            // is reported as not found.
            if (ex.Message.StartsWith("Blocked"))
            {
                throw new CoreServicesBlockedException(PermutationIdBuilder.ToPermutationId(permutationId), ex);
            }
            throw new CoreServicesNotFoundException(PermutationIdBuilder.ToPermutationId(permutationId), permutationId, ex);
        }
    }

    public T ResolveExtensionService<T>(string extensionName)
    {
        try
        {
            // Resolution depends only on T; extensionName is used just in the exceptions thrown
            // below.
            return resolver.Resolve<T>();
        }
        catch (Exception ex)
        {
            if (ex.Message.StartsWith("Blocked"))
            {
                throw new ExtensionServiceBlockedException(extensionName, PermutationIdBuilder.ToPermutationId(permutationId), ex);
            }
            throw new ExtensionServiceNotFoundException(extensionName, PermutationIdBuilder.ToPermutationId(permutationId), permutationId, ex);
        }
    }

    public void Dispose()
    {
        resolver.Dispose();
    }
}
