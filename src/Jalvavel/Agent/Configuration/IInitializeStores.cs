/*
 * Three parameterless calls to set up, tear down and check the stores.
 */
namespace Jalvavel.Agent.Configuration
{
    using Jalvavel.Agent.Internal;

    public interface IInitializeStores : IHideObjectMembers
    {
        void Initialize();

        void Uninitialize();

        void Verify();
    }
}
