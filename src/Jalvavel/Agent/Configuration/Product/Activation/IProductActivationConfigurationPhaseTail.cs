namespace Jalvavel.Agent.Configuration.Product.Activation
{
    using Jalvavel.Agent.Internal;


    /// <summary>
    /// Lets activation configuration finish without setting the remaining optional steps.
    /// </summary>
    public interface IProductActivationConfigurationPhaseTail : IHideObjectMembers
    {
        IProductActivationCompletedConfigurationPhase CompleteWithDefaults();
    }
}
