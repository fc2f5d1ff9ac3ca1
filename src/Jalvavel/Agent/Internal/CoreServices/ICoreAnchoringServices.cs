/*
 * Has the same AddAnchorBlob shape as IAnchorContext: a blob and a root path.
 */
namespace Jalvavel.Agent.Internal.CoreServices
{
    public interface ICoreAnchoringServices
    {
        void AddAnchorBlob(byte[] blob, string rootPath);
    }
}
