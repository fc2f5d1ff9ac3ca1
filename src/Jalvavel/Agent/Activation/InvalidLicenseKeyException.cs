/*
 * Reports a rejected license key and keeps that key available to callers through LicenseKey.
 */
namespace Jalvavel.Agent.Activation
{
	using System;

	using Jalvavel.Agent;

	[Serializable]
	public class InvalidLicenseKeyException : Exception
	{
		private readonly string _LicenseKey;


		/// <summary>
		/// Leaves Message at its default and LicenseKey null. Only the two-argument constructor
		/// records a key.
		/// </summary>
		public InvalidLicenseKeyException()
		{
		}

		public InvalidLicenseKeyException(string message, string licenseKey)
			: base(message)
		{
			this._LicenseKey = licenseKey;
		}

		protected InvalidLicenseKeyException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public string LicenseKey
		{
			get
			{
				return this._LicenseKey;
			}
		}
	}
}
