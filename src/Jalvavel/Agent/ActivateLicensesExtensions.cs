/*
 * Advanced casts the given activator to the internal LicenseActivator type and returns its
 * advanced view; any other implementation throws InvalidCastException.
 */
using System;
using Jalvavel.Agent.Activation;

namespace Jalvavel.Agent
{
	[CLSCompliant(false)]
	public static class ActivateLicensesExtensions
	{
		public static IActivateLicensesAdvanced Advanced(this IActivateLicenses that)
		{
			return that.AsInternal().AsAdvanced();
		}

		static LicenseActivator AsInternal(this IActivateLicenses s)
		{
			return (LicenseActivator)s;
		}
	}
}
