/*
 * The device label step: its policy callback gets a context for reading and setting the label, and
 * the device label tail follows.
 */
namespace Jalvavel.Agent.Configuration.Product.Activation
{
    using Jalvavel.Agent.Internal;

    using System;

    public interface IProductActivationDeviceLabelConfigurationPhase : IHideObjectMembers
    {
        IProductActivationDeviceLabelTailConfigurationPhase WithDeviceLabelPolicy(Action<IActivationDeviceLabelContext> applyDeviceLabelCustomization);
    }
}
