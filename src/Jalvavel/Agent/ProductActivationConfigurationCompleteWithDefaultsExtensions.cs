/*
 * Finishes an activation configuration from any of several intermediate phases by filling each
 * remaining step with a default and calling the next phase's CompleteWithDefaults, so the calls
 * chain until a completed phase is reached. Each overload rejects a null phase with
 * ArgumentNullException.
 */
using Jalvavel.Agent.Configuration.Product.Activation;

namespace Jalvavel.Agent
{
	public static class ProductActivationConfigurationCompleteWithDefaultsExtensions
	{
		public static IProductActivationTransmissionCompletedConfigurationPhase CompleteWithDefaults(this IProductActivationTransmissionEndpointConfigurationPhase that)
		{
			if (that == null)
				throw new System.ArgumentNullException("that");

			return that.WithEndpointSelectionPolicyDefault().CompleteWithDefaults();
		}

		public static IProductActivationTransmissionCompletedConfigurationPhase CompleteWithDefaults(this IProductActivationTransmissionHooksConfigurationPhase that)
		{
			if (that == null)
				throw new System.ArgumentNullException("that");

			// The default hook does nothing before each transmission attempt.
			return that.BeforeEachAttempt(a => { }).CompleteWithDefaults();
		}

		public static IProductActivationTransmissionCompletedConfigurationPhase CompleteWithDefaults(this IProductActivationTransmissionProxyConfigurationPhase that)
		{
			if (that == null)
				throw new System.ArgumentNullException("that");

			// The default proxy policy returns null for every input.
			return that.WithProxyConfigurationPolicy(u => null).CompleteWithDefaults();
		}
		

		public static IProductActivationCompletedConfigurationPhase CompleteWithDefaults(this IProductActivationTransmissionConfigurationPhase that)
		{
			if (that == null)
				throw new System.ArgumentNullException("that");

			// From the transmission phase, the transmission default and then the device label
			// default are applied before completing.
			return that.WithTransmissionDefault().WithDeviceLabelPolicyDefault().CompleteWithDefaults();
		}

		public static IProductActivationCompletedConfigurationPhase CompleteWithDefaults(this IProductActivationDeviceLabelConfigurationPhase that)
		{
			if (that == null)
				throw new System.ArgumentNullException("that");

			return that.WithDeviceLabelPolicyDefault().CompleteWithDefaults();
		}
	}
}
