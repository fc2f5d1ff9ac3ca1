/*
 * Defines the exception raised when an activation state argument cannot be read as string
 * key/value pairs, plus a factory that builds its remedy message.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;

#endregion

namespace Jalvavel.Agent.Configuration.Product.Activation
{
	[Serializable]
	public class ProductActivationConfigurationException : Exception
	{
		#region Construction

		/// <summary>
		/// Create a new ProductActivationConfigurationException describing an activation state argument that does not
		/// implement IEnumerable&lt;KeyValuePair&lt;string, string&gt;&gt;, together with the ways to remedy it.
		/// </summary>
		internal static Exception CreateInvalidStateException()
		{
			// The verbatim string keeps its line breaks and tab indentation, and the doubled
			// quotes become literal quotes around MYTAG in the sample.
			return new ProductActivationConfigurationException( @"The 'state' argument passed to the IActivateLicenses Activate method does not implement IEnumerable<KeyValuePair<string, string>>.

Please do one of the following to remedy the situation:
a) supply a state argument that does, such as a Dictionary<string,string>
b) use IProductConfiguration to register a customization, e.g.:

	productContext.Configure( customize => customize
		.Activation.Customize( activation => activation
			.WithActivationTagging( context => 
			{ 
				var state = context.State;
				var value = // TODO compute a value, using context.State as desired
				context.AddTag( ""MYTAG"", value ); 
			} )
			.CompleteWithDefaults() )
		.CompleteWithDefaults() )" );
		}

		/// <summary>
		/// Private, so outside this class instances come only from the factory with its fixed
		/// message.
		/// </summary>
		private ProductActivationConfigurationException( string message ) : base( message )
		{
		}

		/// <summary>
		/// Together with the Serializable attribute, this lets the exception be rebuilt from
		/// serialized data.
		/// </summary>
		protected ProductActivationConfigurationException( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		#endregion
	}
}
