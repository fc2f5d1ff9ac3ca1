using System;
using Jalvavel.Agent.Configuration;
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

        /// <summary>
        /// A product context of the core stand-in, configured through the public chain.
        /// </summary>
        protected static IProductContext ConfiguredProduct()
        {
            IAgentContext agent = AgentContext.For("stub");
            agent.Configure(q => q.DisableLocalBoundStorage().DisableExternalStorage().WithEmbeddedLicensesAutoDetected());
            return agent.ProductContextFor("Product", "1.0");
        }

        public void Dispose()
        {
            AgentContextsInternal.Instance.Dispose();
        }
    }
}
