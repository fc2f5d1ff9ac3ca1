/*
 * Wraps a failure to reach the activation server. It turns a count of earlier tries into a message
 * naming which attempt failed, the endpoint used, and the proxy and internet settings to check.
 */
namespace Jalvavel.Agent.Activation
{
	using System;
	using System.Runtime.Serialization;

	using Internal;

	[Serializable]
	public class ActivationTransmissionException : Exception
	{
		public ActivationTransmissionException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		public static ActivationTransmissionException Create(Exception inner, int previousAttempts, Uri destination, string serviceDescription)
		{
			// previousAttempts counts the tries made before this one, so adding one gives this
			// attempt's 1-based number: 0 becomes "#1", and 2 becomes "#3".
			previousAttempts += 1;
			return new ActivationTransmissionException(serviceDescription + " attempt #" + previousAttempts + " against endpoint '" + destination + "' failed to reach the Activation Server.\r\n\r\nPlease ensure:\r\n1) Proxy Credentials have been configured correctly.\r\n2) Internet access has been configured to allow Web access to the activation service endpoint.", inner);
		}

		protected ActivationTransmissionException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
