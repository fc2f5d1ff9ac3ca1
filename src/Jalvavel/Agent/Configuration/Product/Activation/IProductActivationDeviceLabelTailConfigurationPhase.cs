/*
 * The tail after the device label step, where CompleteWithDefaults returns the completed
 * activation marker.
 */
namespace Jalvavel.Agent.Configuration.Product.Activation
{
    using Jalvavel.Agent.Internal;


    public interface IProductActivationDeviceLabelTailConfigurationPhase : IHideObjectMembers
    {
        IProductActivationCompletedConfigurationPhase CompleteWithDefaults();
    }
}
