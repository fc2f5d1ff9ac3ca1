using System;
using Jalvavel.Agent.Internal.Contexts;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jalvavel.Agent.Tests
{
    /// <summary>
    /// AgentContextsInternal.Instance is process-wide: each test starts and ends with it cleared.
    /// </summary>
    public abstract class AgentTest : IDisposable
    {
        protected AgentTest()
        {
            AgentContextsInternal.Instance.Dispose();
        }

        public void Dispose()
        {
            AgentContextsInternal.Instance.Dispose();
        }
    }
}
