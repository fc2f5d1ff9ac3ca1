using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Jalvavel.Agent;
using Jalvavel.Agent.Configuration.Product;

internal static class ProductDefaultsExtensions
{
    /// <summary>Completes Product configuration using the SDK defaults for any aspects of configuration not explicitly defined in the pipeline up to this point.</summary>
    /// <remarks>The system defaults (as reflected by completing with defaults) define the normal operating parameters of the system.</remarks>
    public static IProductCompletedConfigurationPhase CompleteProductConfiguration(this IProductCommenceConfigurationPhase that)
    {
        if (that == null)
        {
            throw new ArgumentNullException(nameof(that));
        }
        // Defaults mean default activation followed by default completion; explicit settings made
        // earlier are left as they are.
        return that.Activation.Default().CompleteWithDefaults();
    }
}
