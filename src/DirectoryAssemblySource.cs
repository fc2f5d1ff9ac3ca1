/*
 * Finds and loads assembly files that match the mask ProductAssemblies gives for an id. GetEntries
 * lazily yields one directory-and-mask pair per search location. GetAssemblies expands those pairs
 * with Directory.GetFiles, drops duplicate paths and loads each file into the default load
 * context.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Security;

internal class DirectoryAssemblySource : IAssemblyProvider
{
    private readonly string id;
    private readonly Assembly assembly;

    public DirectoryAssemblySource(string id, Assembly assembly)
    {
        this.assembly = assembly;
        this.id = id;
    }

    IEnumerable<Assembly> IAssemblyProvider.GetAssemblies()
    {
        // Locations can coincide, such as the base directory and the agent directory, so Distinct
        // collapses equal paths, compared case-sensitively.
        var files = ((IAssemblyProvider)this).GetEntries()
            .SelectMany(_ => Directory.GetFiles(_.Item1, _.Item2))
            .Distinct();

        if (files.Count() == 0)
        {
            return new Assembly[] { };
        }

        try
        {
            // Select is lazy, so each file is loaded only when the caller enumerates the result.
            return files.Select(_ => AssemblyLoadContext.Default.LoadFromAssemblyPath(_));
        }
        catch (MissingMemberException)
        {
            return new Assembly[] { };
        }
    }

    IEnumerable<Tuple<string, string>> IAssemblyProvider.GetEntries()
    {
        var pattern = ProductAssemblies.GetAssemblyFileMask(id);

        // Trailing separators are trimmed, so C:\app\ becomes C:\app.
        Func<string, Tuple<string, string>> searchEntry = path =>
            Tuple.Create(
                path.TrimEnd(Path.DirectorySeparatorChar)
                , pattern);

        AppDomain domain = AppDomain.CurrentDomain;

        string baseDir;
        try
        {
            baseDir = domain.BaseDirectory;
        }
        catch (SecurityException)
        {
            // Some hosts deny access to the base directory.
            yield break;
        }

        yield return searchEntry(baseDir);

        // RelativeSearchPath can be null, and then this location is skipped.
        var relativePath = domain.RelativeSearchPath;
        if (relativePath != null)
        {
            yield return searchEntry(relativePath);
        }

        // Files located with the Agent dll.
        var agentCodeBaseUri = new Uri(typeof(DirectoryAssemblySource).Assembly.CodeBase);
        var agentDllPath = agentCodeBaseUri.LocalPath;
        var agentDir = Path.GetDirectoryName(agentDllPath);

        yield return searchEntry(agentDir);

        // Files located with the protected assembly, when one is given.
        if (assembly != null)
        {
            var codeBaseURIToCheck = new Uri(assembly.CodeBase);
            var dllPathToCheck = codeBaseURIToCheck.LocalPath;
            var dirBaseOfPathToCheck = Path.GetDirectoryName(dllPathToCheck);

            yield return searchEntry(dirBaseOfPathToCheck);
        }
    }
}
