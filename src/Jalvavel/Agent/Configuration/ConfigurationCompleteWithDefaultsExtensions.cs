/*
 * Lets each storage, distributor and embedded-licenses configuration phase finish with a public
 * CompleteWithDefaults. Each overload rejects a null receiver with ArgumentNullException naming
 * "that". It then returns whatever the phase's InternalCompleteWithDefaults produces as the
 * completed configuration phase.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Jalvavel.Agent.Configuration.Internal;

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace Jalvavel.Agent.Configuration
{
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
	public static class ConfigurationCompleteWithDefaultsExtensions
	{
        public static IAgentCompletedConfigurationPhase CompleteWithDefaults(this IAgentHardwareBoundStorageConfigurationPhase that)
        {
            // An extension method can be invoked on a null reference, so the receiver is checked
            // explicitly before the member call.
            if (that == null)
            {
                throw new ArgumentNullException(nameof(that));
            }
            return that.InternalCompleteWithDefaults();
        }

		public static IAgentCompletedConfigurationPhase CompleteWithDefaults(this IAgentExternalStorageConfigurationPhase that)
		{
            if (that == null)
            {
                throw new ArgumentNullException(nameof(that));
            }
            return that.InternalCompleteWithDefaults();
		}

		public static IAgentCompletedConfigurationPhase CompleteWithDefaults(this IAgentCloudStorageConfigurationPhase that)
		{
            if (that == null)
            {
                throw new ArgumentNullException(nameof(that));
            }
            return that.InternalCompleteWithDefaults();
		}

		public static IAgentCompletedConfigurationPhase CompleteWithDefaults(this IAgentUserBoundStorageConfigurationPhase that)
		{
            if (that == null)
            {
                throw new ArgumentNullException(nameof(that));
            }
            return that.InternalCompleteWithDefaults();
		}

		public static IAgentCompletedConfigurationPhase CompleteWithDefaults(this IAgentDistributorsConfigurationPhase that)
		{
            if (that == null)
            {
                throw new ArgumentNullException(nameof(that));
            }
			// Only this overload casts first. An IAgentDistributorsConfigurationPhase that does
			// not also implement IInternalDistributorsConfigurationPhase fails here with
			// InvalidCastException.
			return ((IInternalDistributorsConfigurationPhase)that).InternalCompleteWithDefaults();
		}

		public static IAgentCompletedConfigurationPhase CompleteWithDefaults(this IAgentEmbeddedLicensesConfigurationPhase that)
		{
            if (that == null)
            {
                throw new ArgumentNullException(nameof(that));
            }
            return that.InternalCompleteWithDefaults();
		}
    }
}
