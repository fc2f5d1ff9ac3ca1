using Jalvavel.Agent.Internal.Contexts;

namespace Jalvavel.Agent.Configuration.Internal
    {
    /// <summary>
    /// Extensions with infrastructure features used by Agent Context.
    /// </summary>
    public static class AgentContextInternalExtensions
        {
        /// <summary>
        ///  IsConfigured is used to check if the <see cref="IAgentContext"/> has been configured successfully. Use this
        ///  method instead of accessing the <see cref="IAgentContext"/> if your application entry points are called 
        ///  possibly outside the configuration sequence or before the <see cref="IAgentContext"/> configuration has completed.
        /// </summary>
        /// <param name="that">That instance</param>
        /// <returns>True if and only if this <see cref="IAgentContext"/> has been successfully configured.</returns>
        public static bool IsConfigured(this IAgentContext that)
            {
            // Casts to the concrete implementation, so an IAgentContext from any other
            // implementation throws InvalidCastException.
            return that.ToImplementation().CheckConfigured();
            }

        /// <summary>
        /// Direct cast rather than "as": a foreign implementation fails here with
        /// InvalidCastException instead of yielding null.
        /// </summary>
        static AgentContextImplementation ToImplementation(this IAgentContext context)
            {
            return (AgentContextImplementation) context;
            }

        /// <summary>
        /// Returns a reference to the anchor context of the agent.
        /// </summary>
        /// <param name="that">That agent context</param>
        /// <returns>The anchor context</returns>
        public static IAnchorContext Anchors(this IAgentContext that)
            {
            // Goes through the same cast as IsConfigured and throws the same way for a foreign
            // implementation.
            return that.ToImplementation().GetAnchorContext();
            }
        }
    }
