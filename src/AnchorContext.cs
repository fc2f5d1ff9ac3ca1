/*
 * Passes anchor blobs and their root path straight to the core anchoring services given at
 * construction, with no checks or state.
 */
using Jalvavel.Agent.Internal.Contexts;
using Jalvavel.Agent.Internal.CoreServices;

internal class AnchorContext : IAnchorContext
{
    private readonly ICoreAnchoringServices anchoringServices;

    internal AnchorContext(ICoreAnchoringServices anchoringServices)
    {
        this.anchoringServices = anchoringServices;
    }

    public void AddAnchorBlob(byte[] blob, string rootPath)
    {
        anchoringServices.AddAnchorBlob(blob, rootPath);
    }
}
