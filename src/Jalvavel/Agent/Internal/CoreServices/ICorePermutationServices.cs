/*
 * The core counterpart of IPermutationContext, returning the vendor name.
 */
namespace Jalvavel.Agent.Internal.CoreServices
{
    public interface ICorePermutationServices
    {
        string FetchVendorName();
    }
}
