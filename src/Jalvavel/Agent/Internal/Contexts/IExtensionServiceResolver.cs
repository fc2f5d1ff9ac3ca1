/*
 * Returns a service of type T looked up by an extension name.
 */
namespace Jalvavel.Agent.Internal.Contexts
{
    public interface IExtensionServiceResolver
    {
        T Resolve<T>(string extensionName);
    }
}
