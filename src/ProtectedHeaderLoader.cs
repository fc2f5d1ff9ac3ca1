/*
 * Loads the named header resource from an assembly and parses it into an AgentHeader.
 */
using System.Reflection;

internal static class ProtectedHeaderLoader
{
    internal static AgentHeader LoadHeader(string name, Assembly assembly)
    {
        byte[] data = LoadHeaderBytes(name, assembly);
        return AgentHeader.Parse(data);
    }

    private static byte[] LoadHeaderBytes(string name, Assembly assembly)
    {
        IStringTransform nameTransform = new ResourceNameSuffixer(name);
        ResourceLoader loader = new ResourceLoader(nameTransform, assembly);
        // With an empty base name the suffixer yields "_" plus the name, so the name abc looks up
        // the resource _abc.
        string resourceName = string.Empty;
        try
        {
            return loader.LoadResourceBytes(resourceName);
        }
        catch
        {
            // Any load failure becomes this exception. Parse errors happen outside the try and are
            // not wrapped.
            throw new System.InvalidOperationException("Could not find Sp.Agent header named: " + nameTransform.Transform(resourceName) + " in Protected Assembly: " + assembly);
        }
    }
}
