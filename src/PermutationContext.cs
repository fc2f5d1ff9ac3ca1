/*
 * Asks the permutation services for the vendor name on the first request only, then returns the
 * cached value.
 */
using Jalvavel.Agent.Internal.Contexts.Permutations;
using Jalvavel.Agent.Internal.CoreServices;
using System;

internal class PermutationContext : IPermutationContext
{
    private readonly Lazy<string> vendorName;

    public PermutationContext(ICorePermutationServices permutationServices)
    {
        vendorName = new Lazy<string>(() => { return permutationServices.FetchVendorName(); });
    }

    string IPermutationContext.FetchVendorName()
    {
        return vendorName.Value;
    }
}
