/*
 * Each configuration store maps a name to a folder string, and the collection interface lists them
 * all.
 */
namespace Jalvavel.Agent.Storage.Internal
{
    using System.Collections.Generic;

    public interface IInternalConfigurationStore
    {
        string GetFolder(string name);
    }

    public interface IInternalConfigurationStores
    {
        IEnumerable<IInternalConfigurationStore> All();
    }
}
