/*
 * Customize takes a composer that must lead from the activation commence phase to the completed
 * activation marker, and it returns the product tail.
 */
namespace Jalvavel.Agent.Configuration.Product.Activation
{
    using Jalvavel.Agent.Internal;

    using System;

    public interface IProductActivationConfigurationPhase : IHideObjectMembers
    {
        IProductConfigurationPhaseTail Customize(Func<IProductActivationCommenceConfigurationPhase, IProductActivationCompletedConfigurationPhase> composer);
    }
}
