/*
 * The first activation step: WithTagging takes a callback that receives the tagging context, and
 * the transmission phase follows.
 */
namespace Jalvavel.Agent.Configuration.Product.Activation
{
    using Jalvavel.Agent.Internal;

    using System;

    public interface IProductActivationCommenceConfigurationPhase : IHideObjectMembers
    {
        IProductActivationTransmissionConfigurationPhase WithTagging(Action<IActivationTaggingContext> applyTagsUsingState);
    }
}
