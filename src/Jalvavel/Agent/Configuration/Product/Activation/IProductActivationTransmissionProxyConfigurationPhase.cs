/*
 * The proxy step takes a policy that maps a Uri to an IWebProxy and returns the transmission tail,
 * where defaults can close the chain.
 */
namespace Jalvavel.Agent.Configuration.Product.Activation
{
    using Jalvavel.Agent.Internal;

    using System;
    using System.Net;

    public interface IProductActivationTransmissionProxyConfigurationPhase : IHideObjectMembers
    {
        IProductActivationTransmissionConfigurationPhaseTail WithProxyConfigurationPolicy(Func<Uri, IWebProxy> applyProxyConfigurationPolicy);
    }
}
