/*
 * One call that returns the vendor name as a string.
 */
namespace Jalvavel.Agent.Internal.Contexts.Permutations
{
    public interface IPermutationContext
    {
        string FetchVendorName();
    }
}
