/*
 * There are two ways on from here: a handler that takes a store and a byte array and returns a
 * byte array leads to the internal cloud phase, while disabling leads to the public cloud phase.
 */
namespace Jalvavel.Agent.Configuration.Internal
{
    using System;

    using Jalvavel.Agent.Storage;

    public interface IInternalChallengeConfigurationPhase
    {
        IInternalCloudStorageConfigurationPhase WithChallengeHandler(Func<IStore, byte[], byte[]> handler);

        IAgentCloudStorageConfigurationPhase DisableChallengeHandling();
    }
}
