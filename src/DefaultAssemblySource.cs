/*
 * Searches the agent's own assembly first, then directories for the id's assembly files.
 */
using System.Reflection;

internal class DefaultAssemblySource : CompositeAssemblySource
{
    public DefaultAssemblySource(string id, Assembly assembly)
        : base(new IAssemblyProvider[] { new ExecutingAssemblySource(), new DirectoryAssemblySource(id, assembly) })
    {
    }
}
