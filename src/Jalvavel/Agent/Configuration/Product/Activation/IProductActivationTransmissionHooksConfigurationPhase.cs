/*
 * BeforeEachAttempt registers an action that receives an attempt context, which carries the number
 * of previous attempts and the target address, and it leads on to the proxy phase.
 */
namespace Jalvavel.Agent.Configuration.Product.Activation
{
    using Jalvavel.Agent.Internal;

    using System;

    public interface IActivationAttemptContext : IHideObjectMembers
    {
        int PreviousAttempts { get; }

        Uri Address { get; }
    }

    public interface IProductActivationTransmissionHooksConfigurationPhase : IHideObjectMembers
    {
        IProductActivationTransmissionProxyConfigurationPhase BeforeEachAttempt(Action<IActivationAttemptContext> beforeEachAttemptAction);
    }
}
