/*
 * Reports, through its message, that a newer license for the given activation key is already
 * installed, and shows both revision numbers.
 */
namespace Jalvavel.Agent.Licensing
{
	using System;
	using System.Globalization;

	using Jalvavel.Agent;
	using Jalvavel.Agent.Configuration;
	using Jalvavel.Agent.Storage;

	[Serializable]
	public class LicenseRevisionException : Exception
	{
		/// <summary>
		/// InvariantCulture keeps the formatting the same whatever the current locale. newRevision
		/// 2 and existingRevision 5 for key "K" end in "(New: 2; Existing: 5)".
		/// </summary>
		public LicenseRevisionException(int newRevision, int existingRevision, string activationKey)
			: base(string.Format(CultureInfo.InvariantCulture, "A newer license for the activation key: {0} has already been installed (New: {1}; Existing: {2})", activationKey, newRevision, existingRevision))
		{
		}

		protected LicenseRevisionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
