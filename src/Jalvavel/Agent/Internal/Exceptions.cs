/*
 * Builds the exceptions raised when the agent cannot get its permuted core assembly, or an
 * extension service from it, plus a plain service account token error. Each loading failure comes
 * as a pair: a blocked type for an assembly that could not be loaded, and a not-found type for one
 * that could not be located. Each type composes its message in a private static GetMessage called
 * from the base constructor initializer. That method must be static because no instance exists yet
 * at that point. The permutation id and, where given, the short code are inserted into the text
 * exactly as passed.
 */
namespace Jalvavel.Agent.Internal
{
	using Jalvavel.Agent;

	using global::System;
	using global::System.Composition;
	using global::System.Composition.Hosting;
	using global::System.Diagnostics;
	using global::System.Diagnostics.CodeAnalysis;
	using global::System.Globalization;
	using global::System.Linq;
	using global::System.Runtime.Serialization;
	using global::System.Text;

	/// <summary>
	/// Carries only a message and an optional inner exception, and adds no state of its own.
	/// </summary>
	[Serializable]
	public class ServiceAccountTokenException : Exception
	{
		public ServiceAccountTokenException(string message)
			: base(message)
		{
		}

		public ServiceAccountTokenException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}

	/// <summary>
	/// Used when the core assembly with the given permutation id could not be loaded, as opposed to
	/// CoreServicesNotFoundException. The inner exception holds the loader's error, and the message
	/// asks the user to unblock the files.
	/// </summary>
	[Serializable]
	public class CoreServicesBlockedException : Exception
	{
		public CoreServicesBlockedException(string permutationStamp, Exception innerException)
			: base(GetMessage(permutationStamp), innerException)
		{ }

		private static string GetMessage(string permutationStamp)
		{
			// The id is concatenated as given, so a null id leaves an empty gap after "id: "
			// rather than throwing.
			return "Unable to load a Permuted Jalvavel.Agent Core assembly with id: " + permutationStamp + ". Please ensure all Jalvavel.Agent Core assemblies are not blocked by examining the file properties and clicking Unblock, followed by Apply. See http://blogs.msdn.com/b/delay/p/unblockingdownloadedfile.aspx for reference.";
		}

		protected CoreServicesBlockedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>
	/// Reports a core assembly that could not be located. shortCode forms the expected file name,
	/// so "Ab" gives Jalvavel.Agent.Ab.dll. The message names the three places the file should be.
	/// </summary>
	[Serializable]
	public class CoreServicesNotFoundException : Exception
	{
		public CoreServicesNotFoundException(string permutationStamp, string shortCode, Exception innerException)
			: base(GetMessage(permutationStamp, shortCode), innerException)
		{ }

		private static string GetMessage(string permutationStamp, string shortCode)
		{
			// Example: id "p1" with shortCode "Cd" asks for Jalvavel.Agent.Cd.dll in the base
			// directory, merged into Jalvavel.Agent.dll, or next to that assembly's codebase path.
			return "Unable to locate a Permuted Jalvavel.Agent Core assembly with id: " + permutationStamp + ". Please ensure Jalvavel.Agent." + shortCode + ".dll is in the AppDomain.CurrentDomain.BaseDirectory, IL-Merged alongside Jalvavel.Agent.dll or in the same directory as Jalvavel.Agent.dll's Codebase LocalPath.";
		}

		protected CoreServicesNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>
	/// Reports an extension service whose core assembly was found but could not be loaded.
	/// </summary>
	[Serializable]
	public class ExtensionServiceBlockedException : Exception
	{
		public ExtensionServiceBlockedException(string extensionName, string permutationStamp, Exception innerException)
			: base(GetMessage(extensionName, permutationStamp), innerException)
		{ }

		/// <summary>
		/// extensionName is placed in single quotes ahead of the permutation id, so the message
		/// identifies both the service and the assembly it was loaded from.
		/// </summary>
		private static string GetMessage(string extensionName, string permutationStamp)
		{
			return "Unable to load the extension service '" + extensionName + "' from a Permuted Jalvavel.Agent Core assembly with id: " + permutationStamp + ". Please ensure all Jalvavel.Agent Core assemblies are not blocked.";
		}

		protected ExtensionServiceBlockedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>
	/// Reports an extension service that no Permuted Jalvavel.Agent Core assembly of this id
	/// exports. shortCode forms the expected file name, as in CoreServicesNotFoundException.
	/// </summary>
	[Serializable]
	public class ExtensionServiceNotFoundException : Exception
	{
		public ExtensionServiceNotFoundException(string extensionName, string permutationStamp, string shortCode, Exception innerException)
			: base(GetMessage(extensionName, permutationStamp, shortCode), innerException)
		{ }

		private static string GetMessage(string extensionName, string permutationStamp, string shortCode)
		{
			// Unlike the core not-found text, this names only one location, beside
			// Jalvavel.Agent.dll. Extension "X", id "p1" and shortCode "Cd" produce "service 'X'
			// ... id: p1 ... Jalvavel.Agent.Cd.dll".
			return "Unable to locate the extension service '" + extensionName + "' in a Permuted Jalvavel.Agent Core assembly with id: " + permutationStamp + ". Please ensure Jalvavel.Agent." + shortCode + ".dll, which provides it, is beside Jalvavel.Agent.dll.";
		}

		protected ExtensionServiceNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
