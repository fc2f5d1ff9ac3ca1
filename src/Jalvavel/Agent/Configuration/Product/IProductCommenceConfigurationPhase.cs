/*
 * Product configuration starts here, and its Activation property opens the activation phase chain.
 */
namespace Jalvavel.Agent.Configuration.Product
{
    using Jalvavel.Agent.Configuration.Product.Activation;
    using Jalvavel.Agent.Internal;

    public interface IProductCommenceConfigurationPhase : IHideObjectMembers
    {
        IProductActivationConfigurationPhase Activation { get; }
    }
}
