namespace Jalvavel.Agent.Configuration.Product
{
    using Jalvavel.Agent.Internal;

    /// <summary>
    /// Completes product configuration, keeping defaults for anything not customized.
    /// </summary>
    public interface IProductConfigurationPhaseTail : IHideObjectMembers
    {
        IProductCompletedConfigurationPhase CompleteWithDefaults();
    }

    /// <summary>
    /// End marker of product configuration; it carries no members.
    /// </summary>
    public interface IProductCompletedConfigurationPhase : IHideObjectMembers
    {
    }
}
