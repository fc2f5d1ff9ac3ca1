/*
 * Reads a whole manifest resource from an assembly after passing the requested name through a
 * string transform.
 */
using System;
using System.IO;
using System.Reflection;

internal class ResourceLoader
{
    private readonly IStringTransform nameTransform;
    private readonly Assembly assembly;

    public ResourceLoader(IStringTransform nameTransform, Assembly assembly)
    {
        this.assembly = assembly;
        this.nameTransform = nameTransform;
    }

    internal byte[] LoadResourceBytes(string name)
    {
        using System.IO.Stream stream = assembly.GetManifestResourceStream(nameTransform.Transform(name));
        // GetManifestResourceStream returns null for a missing resource, which becomes an
        // exception here. The using statement disposes the stream after reading.
        if (stream == null)
        {
            throw new Exception("0759a2c7-4343-4bf7-be18-49b132622c8d");
        }
        else
        {
            return StreamExtensions.ReadAllBytes(stream);
        }
    }
}
