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

    /// <summary>
    /// End marker of activation configuration; it carries no members.
    /// </summary>
    public interface IProductActivationCompletedConfigurationPhase : IHideObjectMembers
    {
    }
}
