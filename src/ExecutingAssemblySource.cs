/*
 * Supplies the assembly that contains this type to the AssemblySource base.
 */
using System.Reflection;

internal class ExecutingAssemblySource : AssemblySource
{
    public ExecutingAssemblySource()
        : base(typeof(ExecutingAssemblySource).Assembly)
    {
    }
}
