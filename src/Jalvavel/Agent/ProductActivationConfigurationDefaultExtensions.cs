/*
 * Supplies a default choice for each step of product activation configuration. Default runs the
 * whole chain inside Customize: tagging, then transmission with its retry, endpoint and further
 * defaults, then the device label, ending in a completed phase.
 */
using Jalvavel.Agent.Configuration.Product;
using Jalvavel.Agent.Configuration.Product.Activation;
using Jalvavel.Agent.Configuration.Product.Activation.Internal;

namespace Jalvavel.Agent
{
	public static class ProductActivationConfigurationDefaultExtensions
	{
		public static IProductConfigurationPhaseTail Default(this IProductActivationConfigurationPhase that)
		{
			if (that == null)
				throw new System.ArgumentNullException("that");

			return that.Customize(t => t.WithTaggingDefault().CompleteWithDefaults());
		}

		public static IProductActivationTransmissionConfigurationPhase WithTaggingDefault(this IProductActivationCommenceConfigurationPhase that)
		{
			if (that == null)
				throw new System.ArgumentNullException("that");

			return that.WithTagging(t =>
			{
				// A null state adds no tags; a non-null state that is not a sequence of string
				// pairs throws an invalid state exception. For example, a Dictionary<string,
				// string> adds one tag per entry.
				var deviceTags = t.State as System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, string>>;

				if (t.State != null)
				{
					if (deviceTags == null)
						throw ProductActivationConfigurationException.CreateInvalidStateException();

					foreach (var deviceTag in deviceTags)
					{
						t.AddTag(deviceTag.Key, deviceTag.Value);
					}
				}

			});
		}

		public static IProductActivationDeviceLabelConfigurationPhase WithTransmissionDefault(this IProductActivationTransmissionConfigurationPhase that)
		{
			if (that == null)
				throw new System.ArgumentNullException("that");

			return that.WithTransmission(t => t.WithRetryPolicyDefault().CompleteWithDefaults());
		}

		public static IProductActivationTransmissionEndpointConfigurationPhase WithRetryPolicyDefault(this IProductActivationTransmissionCommenceConfigurationPhase that)
		{
			if (that == null)
				throw new System.ArgumentNullException("that");

			// The policy ignores its first argument and compares the second with 2: values 0 and 1
			// allow a retry, 2 and above do not.
			return that.WithRetryPolicy((e, n) => n < 2);
		}

		public static IProductActivationTransmissionHooksConfigurationPhase WithEndpointSelectionPolicyDefault(this IProductActivationTransmissionEndpointConfigurationPhase that)
		{
			// Both this default and the HTTPS-only policy below select the https scheme for every
			// input.
			return ProductActivationTransmissionEndpointInternalExtensions.WithSchemePolicy(that, n => System.Uri.UriSchemeHttps);
		}

		public static IProductActivationTransmissionHooksConfigurationPhase WithEndpointSelectionPolicyHttpsOnly(this IProductActivationTransmissionEndpointConfigurationPhase that)
		{
			return ProductActivationTransmissionEndpointInternalExtensions.WithSchemePolicy(that, n => System.Uri.UriSchemeHttps);
		}

		public static IProductActivationDeviceLabelTailConfigurationPhase WithDeviceLabelPolicyDefault(this IProductActivationDeviceLabelConfigurationPhase that)
		{
			if (that == null)
				throw new System.ArgumentNullException("that");

		    // The label starts empty so that, if reading the machine name throws a
		    // SecurityException, an empty label is set instead.
		    string designatedDeviceLabel = string.Empty;

            try
            {
                designatedDeviceLabel = System.Environment.MachineName;
            }
            catch (System.Security.SecurityException)
            {
                // Suppress the security-exception: the host machine's name cannot be read via System.Environment,
                // so the device label stays empty.
            }

		    // The lambda captures the label read once here, so every later call of the policy sets
		    // the same value.
		    return that.WithDeviceLabelPolicy(h => h.SetDeviceLabel(designatedDeviceLabel));
		}

	}
}
