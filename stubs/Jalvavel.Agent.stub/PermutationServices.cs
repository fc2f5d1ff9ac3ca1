// Stand-in for the vendor's permuted core (permutation id "stub"): the permutation's identity.
using System.Composition;
using Jalvavel.Agent.Internal.CoreServices;

namespace Jalvavel.Agent.Stub
{
    /// <summary>
    /// The permutation id the agent asks for, and the vendor this permutation was made for.
    /// </summary>
    internal static class Permutation
    {
        public const string Id = "stub-4.1.2080.28";

        public const string VendorName = "Stub Vendor";
    }

    [Export("ICorePermutationServices", typeof(object))]
    [ExportMetadata("PermutationId", Permutation.Id)]
    public class PermutationServices : ICorePermutationServices
    {
        public string FetchVendorName()
        {
            return Permutation.VendorName;
        }
    }
}
