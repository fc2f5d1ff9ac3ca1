/*
 * Takes a byte array blob together with a root path string.
 */
namespace Jalvavel.Agent.Internal.Contexts
{
    public interface IAnchorContext
    {
        void AddAnchorBlob(byte[] blob, string rootPath);
    }
}
