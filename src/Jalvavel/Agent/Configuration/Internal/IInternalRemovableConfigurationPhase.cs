/*
 * Takes either a delegate that returns a sequence of strings or a call that disables removable
 * storage, and both lead to the challenge phase.
 */
namespace Jalvavel.Agent.Configuration.Internal
{
    using System;
    using System.Collections.Generic;

    public interface IInternalRemovableConfigurationPhase
    {
        IInternalChallengeConfigurationPhase WithDiscovery(Func<IEnumerable<string>> discover);

        IInternalChallengeConfigurationPhase DisableRemovableStorage();
    }
}
