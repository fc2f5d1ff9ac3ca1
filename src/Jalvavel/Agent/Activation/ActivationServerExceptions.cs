/*
 * Defines the exceptions raised when the activation server rejects a request. One base type
 * carries a fault code, and eleven subclasses each fix a readable message for one kind of
 * rejection. Every subclass's public constructor passes its inner exception and code to the base's
 * protected three-argument constructor, so Code is set the same way throughout. Catching
 * ActivationServerException therefore covers each of them.
 */
namespace Jalvavel.Agent.Activation
{
	using System;
	using System.Linq;
	using System.Runtime.Serialization;

	using Jalvavel.Agent.Internal;
	using Jalvavel.Agent.Licensing;

	/// <summary>
	/// Raised when the key has used up its allowed activations. The message is fixed, and only the
	/// code and inner exception vary between instances.
	/// </summary>
	[Serializable]
	public class NumberOfActivationsExceededActivationServerException : ActivationServerException
	{
		/// <summary>
		/// code is kept unchanged in Code but is not put into the message, unlike the base type's
		/// public constructor.
		/// </summary>
		public NumberOfActivationsExceededActivationServerException(Exception innerException, string code)
			: base("Maximum number of activations exceeded for the provided key.", innerException, code)
		{
		}

		/// <summary>
		/// The [Serializable] exception pattern needs this constructor so the type can be rebuilt
		/// from SerializationInfo. It only delegates to the base.
		/// </summary>
		protected NumberOfActivationsExceededActivationServerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class LicenseExpiredActivationServerException : ActivationServerException
	{
		public LicenseExpiredActivationServerException(Exception innerException, string code)
			: base("The License associated with the provided key has Expired.", innerException, code)
		{
		}

		protected LicenseExpiredActivationServerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class LicenseDisabledActivationServerException : ActivationServerException
	{
		public LicenseDisabledActivationServerException(Exception innerException, string code)
			: base("The License associated with the provided key is Disabled.", innerException, code)
		{
		}

		protected LicenseDisabledActivationServerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Raised when a single machine license is reactivated on a machine other than the one where it
	/// was first activated.
	/// </summary>
	[Serializable]
	public class DeviceChangedActivationServerException : ActivationServerException
	{
		public DeviceChangedActivationServerException(Exception innerException, string code)
			: base("The license associated with the provided key is a Single Machine License. Reactivations of this license are only permitted on the machine on which it was first activated.", innerException, code)
		{
		}

		protected DeviceChangedActivationServerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Raised when the license's custom tag constraints do not match the environment asking for
	/// reactivation.
	/// </summary>
	[Serializable]
	public class TagsChangedActivationServerException : ActivationServerException
	{
		public TagsChangedActivationServerException(Exception innerException, string code)
			: base("The license being activated has unmatched Custom Tag constraints. Reactivations of this license are only permitted on matching machine environments.", innerException, code)
		{
		}

		protected TagsChangedActivationServerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Raised when a subscription renewal is requested before the license has been authorized for
	/// renewal.
	/// </summary>
	[Serializable]
	public class RenewalNotAuthorizedActivationServerException : ActivationServerException
	{
		public RenewalNotAuthorizedActivationServerException(Exception innerException, string code)
			: base("The subscription license being renewed has not yet been authorized for renewal.", innerException, code)
		{
		}

		protected RenewalNotAuthorizedActivationServerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class InvalidVersionActivationServerException : ActivationServerException
	{
		public InvalidVersionActivationServerException(Exception innerException, string code)
			: base("The license being activated is not supported by this version of the runtime assemblies.", innerException, code)
		{
		}

		protected InvalidVersionActivationServerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class ProductIdMismatchActivationServerException : ActivationServerException
	{
		public ProductIdMismatchActivationServerException(Exception innerException, string code)
			: base("The License associated with the provided Activation Key is not for the expected product.", innerException, code)
		{
		}

		protected ProductIdMismatchActivationServerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Raised when a key for a Distributor license arrives from a runtime that is not a Distributor
	/// runtime.
	/// </summary>
	[Serializable]
	public class DistributorLicenseActivationServerException : ActivationServerException
	{
		public DistributorLicenseActivationServerException(Exception innerException, string code)
			: base("The license associated with the provided key is for a Distributor license, but the request was not sent from a Distributor runtime.", innerException, code)
		{
		}

		protected DistributorLicenseActivationServerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Together with the next type, this splits the Linked-license store check into two cases: zero
	/// compatible stores detected, or more than one.
	/// </summary>
	[Serializable]
	public class LinkedLicenseNoStorageActivationServerException : ActivationServerException
	{
		public LinkedLicenseNoStorageActivationServerException(Exception innerException, string code)
			: base("The license being activated is of type Linked, but no compatible license stores have been detected.", innerException, code)
		{
		}

		protected LinkedLicenseNoStorageActivationServerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Raised when more than one compatible store is detected, so no single store can be chosen to
	/// hold the Linked license.
	/// </summary>
	[Serializable]
	public class LinkedLicenseAmbiguousStorageActivationServerException : ActivationServerException
	{
		public LinkedLicenseAmbiguousStorageActivationServerException(Exception innerException, string code)
			: base("The license being activated is of type Linked, but multiple compatible license stores have been detected, and as such it was not possible to select a matching store.", innerException, code)
		{
		}

		protected LinkedLicenseAmbiguousStorageActivationServerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Base for all activation server faults. It can also be thrown directly, in which case the
	/// message is built from the fault code.
	/// </summary>
	[Serializable]
	public class ActivationServerException : Exception
	{
		/// <summary>
		/// There is no setter. The field is assigned only in the protected three-argument
		/// constructor.
		/// </summary>
		private string _Code;

		public string Code
		{
			get
			{
				return this._Code;
			}
		}

		/// <summary>
		/// Protected so that each subclass's serialization constructor can chain to it.
		/// </summary>
		protected ActivationServerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Example: code "E42" gives "Activation Server Exception occurred with Fault Code: E42." A
		/// null code yields "Fault Code: ." because string concatenation treats null as empty.
		/// </summary>
		public ActivationServerException(Exception innerException, string code)
			: this("Activation Server Exception occurred with Fault Code: " + code + ".", innerException, code)
		{
		}

		/// <summary>
		/// Every public constructor in this file ends here, directly or through a subclass. Only
		/// subclasses can supply their own message.
		/// </summary>
		protected ActivationServerException(string message, Exception innerException, string code)
			: base(message, innerException)
		{
			this._Code = code;
		}
	}
}
