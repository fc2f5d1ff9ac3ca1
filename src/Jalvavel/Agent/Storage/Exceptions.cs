/*
 * Holds the storage-layer exceptions: a license built for a different environment, a missing user
 * token, and an abstract base for stores that cannot be reached. The latter two render the product
 * tuple through ProductIdFormatter.FormatNormalizedProductId, so both identify the product in the
 * same form.
 */
namespace Jalvavel.Agent.Storage
{
	using System;
	using System.Globalization;
	using System.Runtime.Serialization;

	using Jalvavel.Agent.Configuration;

	[Serializable]
	public class LicenseTargetEnvironmentMismatchException : Exception
	{
		public LicenseTargetEnvironmentMismatchException()
			: base("The supplied license cannot be installed in current execution environment, as it is different to the environment from which the license activation request originated.")
		{
		}

		protected LicenseTargetEnvironmentMismatchException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
	/// <summary>
	/// The username is shown in double quotes, followed by the formatted vendor, product and
	/// version tuple.
	/// </summary>
	[Serializable]
	public class UserTokenNotFoundException : Exception
	{
		public UserTokenNotFoundException(string username, Tuple<string, string, string> vendorProductVersion)
			: base(string.Format(CultureInfo.InvariantCulture, "The user token for the user name \"{0}\" was not found in the Product License Store for ({1})", username, ProductIdFormatter.FormatNormalizedProductId(vendorProductVersion)))
		{
		}

		protected UserTokenNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Abstract, with an internal message constructor, so concrete store errors must derive from it
	/// within this assembly. The caller's text comes first, followed by the shared guidance.
	/// </summary>
	[Serializable]
	public abstract class StorageInaccessibleException : Exception
	{
		/// <summary>
		/// ". " is inserted between the two parts, so message should not end with a period. For
		/// example, "Read failed" becomes "Read failed. The Configured Product License Store ...".
		/// </summary>
		internal StorageInaccessibleException(string message, Tuple<string, string, string> productInfo, Exception innerException)
			: base(message + ". " + GetMessage(productInfo), innerException)
		{
		}

		private static string GetMessage(Tuple<string, string, string> productInfo)
		{
			// nameof keeps the interface name in this text in step with the IInitializeStores type
			// if that type is renamed.
			return string.Format(CultureInfo.InvariantCulture, "The Configured Product License Store is not accessible at present. If any of your store(s) require Initialization, please ensure that " + nameof(IInitializeStores) + ".Initialize() has been executed successfully by your application's installer. (Product: {0})", ProductIdFormatter.FormatNormalizedProductId(productInfo));
		}

		protected StorageInaccessibleException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
