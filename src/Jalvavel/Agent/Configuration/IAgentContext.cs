using System;
using Jalvavel.Agent.Internal;

namespace Jalvavel.Agent.Configuration
    {
    /// <summary>
    /// An agent is a software component that enables the client-side licensing runtime.
    /// The agent interfaces the license management and enforcement needs of one or more
    /// software products.
    /// </summary>
    public interface IAgentContext : IHideObjectMembers
        {
        /// <summary>
        /// Configure this <see cref="IAgentContext"/> so that you can access any of its properties
        /// and Agent functionality. Applications should call this method soon after starting.
        /// </summary>
        /// <param name="composer">An expression used to construct the agent context.</param>
        /// <remarks>
        /// <para>
        /// The <paramref name="composer"/> parameter is a lambda expression.
        /// </para>
        /// <para>
        /// It takes an expression with type <see cref="IAgentCommenceConfigurationPhase"/> as a parameter, and
        /// produces a result with type <see cref="IAgentCompletedConfigurationPhase"/>.
        /// </para>
        /// <para>
        /// <see cref="IAgentContext"/> defines several configuration interfaces with methods supplied to take care
        /// of most simple configurations. The compiler will generate an error for any problems, thus there is
        /// no way to build a configuration that is out-of-order.
        /// </para>
        /// </remarks>
        /// <example>
        /// <code>
        /// // Default configuration without local bound storage
        /// MyContext.Configure(q=&gt;q.DisableLocalBoundStorage().DisableExternalStorage().WithEmbeddedLicensesAutoDetected());
        /// </code>
        /// </example>
        void Configure(Func<IAgentCommenceConfigurationPhase, IAgentCompletedConfigurationPhase> composer);
        
        
        /// <summary>
        /// Gets a context for accessing information about a product.
        /// </summary>
        IProductContext ProductContextFor(string productName, string productVersion);


        /// <summary>
        /// A string that identifies this agent.
        /// </summary>
        string PermutationId
            {
            // No setter in the interface, so the id is fixed for the lifetime of the context.
            get;
            }


        /// <summary>
        /// Identifies the software vendor that produced this agent.
        /// </summary>
        string VendorName
            {
            // Read-only for the same reason: the vendor identity is fixed when the context is
            // created.
            get;
            }
        }
    }
