/*
 * Transmission setup is a nested chain. WithTransmission takes a composer that must turn the
 * transmission commence phase into the transmission completed marker, and the device label phase
 * comes after it.
 */
namespace Jalvavel.Agent.Configuration.Product.Activation
{
    using Jalvavel.Agent.Internal;

    using System;

    public interface IProductActivationTransmissionConfigurationPhase : IHideObjectMembers
    {
        IProductActivationDeviceLabelConfigurationPhase WithTransmission(Func<IProductActivationTransmissionCommenceConfigurationPhase, IProductActivationTransmissionCompletedConfigurationPhase> composer);
    }

    /// <summary>
    /// Reached after the proxy step, CompleteWithDefaults closes the nested transmission chain with
    /// its completed marker.
    /// </summary>
    public interface IProductActivationTransmissionConfigurationPhaseTail : IHideObjectMembers
    {
        IProductActivationTransmissionCompletedConfigurationPhase CompleteWithDefaults();
    }

    /// <summary>
    /// End marker of transmission configuration; it carries no members.
    /// </summary>
    public interface IProductActivationTransmissionCompletedConfigurationPhase : IHideObjectMembers
    {
    }
}
