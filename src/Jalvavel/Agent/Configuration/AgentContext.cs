using System;
using System.IO;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.Composition;
using System.Composition.Hosting;
using Jalvavel.Agent;
using Jalvavel.Agent.Activation;
using Jalvavel.Agent.Storage;


namespace Jalvavel.Agent.Configuration
{
	/// <summary>Provides access to the context ...</summary>
	public static class AgentContext
	{
		/// <summary>Provides access to the (mutable) context for a given PermutationId. Such contexts are created on first access.</summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "False positive.")]
		public static IAgentContext For(string permutationId)
		{
			if (permutationId == null)
			{
				throw new ArgumentNullException(nameof(permutationId));
			}
			// The one-argument form passes no associated assembly; a null permutation id is
			// rejected here before any context is created.
			return For(permutationId, null);
		}

		/// <summary>Provides access to the (mutable) context for a given PermutationId and assembly. Such contexts are created on first access.</summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "False positive.")]
		public static IAgentContext For(string permutationId, Assembly associatedAssembly)
		{
			if (permutationId == null)
			{
				throw new ArgumentNullException(nameof(permutationId));
			}
			// Creation is deferred to the implementation; nothing here touches core services, so
			// obtaining a context is cheap and does not configure it.
			return AgentContextImplementation.Create(Jalvavel.Agent.Internal.Contexts.AgentContextsInternal.Instance, permutationId, associatedAssembly);
		}
	}
}
