/*
 * WithAzureStorage and WithCustomId both return this same phase, so they can be chained in any
 * order. WithCloudStore ends the phase and moves on to user-bound storage.
 */
namespace Jalvavel.Agent.Configuration.Internal
{
    using System;

    using Jalvavel.Agent.Internal.CoreServices;

    public interface IInternalCloudStorageConfigurationPhase
    {
        IAgentUserBoundStorageConfigurationPhase WithCloudStore();

        IInternalCloudStorageConfigurationPhase WithAzureStorage(Func<Tuple<object, string>> azureBlobStorageConfiguration);

        IInternalCloudStorageConfigurationPhase WithCustomId(Func<string> generateStoreId);
    }
}
