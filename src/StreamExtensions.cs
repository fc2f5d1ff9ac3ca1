/*
 * Reads a stream into an array sized by its Length. A length over int.MaxValue throws
 * OverflowException.
 */
using System.IO;

internal static class StreamExtensions
{
    public static byte[] ReadAllBytes(this Stream stream)
    {
        int length = checked((int)stream.Length);
        byte[] buffer = new byte[length];
        stream.Read(buffer, 0, length);
        return buffer;
    }
}
