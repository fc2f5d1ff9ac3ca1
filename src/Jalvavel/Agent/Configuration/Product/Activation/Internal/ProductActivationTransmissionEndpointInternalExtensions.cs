/*
 * Gives the endpoint phase its two public steps as extension methods. Each one checks its
 * arguments, casts the interface back to the concrete TransmissionEndpointPhase and calls that
 * class's internal ApplyUriPolicy or ApplySchemePolicy, which passes 'up' or 'sp' to the store and
 * returns the hooks phase.
 */
using System;
using Jalvavel.Agent.Internal;
using Jalvavel.Agent.Configuration.Internal;
using Jalvavel.Agent.Configuration.Product.Activation.Internal;
namespace Jalvavel.Agent.Configuration.Product.Activation.Internal
{
    public static class ProductActivationTransmissionEndpointInternalExtensions
    {
        public static IProductActivationTransmissionHooksConfigurationPhase WithBaseUriPolicy(this IProductActivationTransmissionEndpointConfigurationPhase that, Func<int, Uri> uriPolicy)
        {
            if (uriPolicy == null) throw new ArgumentNullException("uriPolicy");
            // Checked before the cast, so a null phase raises ArgumentNullException rather than a
            // NullReferenceException inside ApplyUriPolicy.
            if (that == null) throw new ArgumentNullException("that");
            return AsEndpointPhase(that).ApplyUriPolicy(uriPolicy);
        }
        public static IProductActivationTransmissionHooksConfigurationPhase WithSchemePolicy(this IProductActivationTransmissionEndpointConfigurationPhase that, Func<int, string> schemePolicy)
        {
            if (schemePolicy == null) throw new ArgumentNullException("schemePolicy");
            if (that == null) throw new ArgumentNullException("that");
            return AsEndpointPhase(that).ApplySchemePolicy(schemePolicy);
        }
        private static ActivationConfiguration.ActivationCommencePhase.ActivationTransmissionPhase.TransmissionCommenceHelper.TransmissionEndpointPhase AsEndpointPhase(IProductActivationTransmissionEndpointConfigurationPhase self)
        {
            // A direct cast, so any other implementation of the endpoint interface throws
            // InvalidCastException here.
            return (ActivationConfiguration.ActivationCommencePhase.ActivationTransmissionPhase.TransmissionCommenceHelper.TransmissionEndpointPhase)self;
        }
    }
}
