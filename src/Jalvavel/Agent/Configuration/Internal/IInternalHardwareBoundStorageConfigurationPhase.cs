/*
 * Sets hardware-bound storage from a root path, a directory initializer and a custom-value
 * generator, then returns the external storage phase.
 */
namespace Jalvavel.Agent.Configuration.Internal
{
    using System;
    using System.IO;

    public interface IInternalHardwareBoundStorageConfigurationPhase
    {
        IAgentExternalStorageConfigurationPhase WithHardwareBoundStorage(string rootPath, Action<DirectoryInfo> initialize, Func<string> generateCustomValue);
    }
}
