/*
 * Context given to the tagging callback, which carries a state object and accepts name-value tags.
 */
namespace Jalvavel.Agent.Configuration.Product.Activation
{
    using Jalvavel.Agent.Internal;


    public interface IActivationTaggingContext : IHideObjectMembers
    {
        object State { get; }

        void AddTag(string name, string value);
    }
}
