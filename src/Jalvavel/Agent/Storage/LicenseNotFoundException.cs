using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Jalvavel.Agent.Storage
{
    /// <summary>
    /// Deactivation was performed but the online licensing server cannot be found and
    /// no record of the license could be found in the Product License Store.
    /// </summary>
    [SerializableAttribute]
    public class LicenseNotFoundException : Exception
    {
        /// <summary>
        /// Construct a new exception instance.
        /// </summary>
        public LicenseNotFoundException(string activationKey, Tuple<string, string, string> vendorProductVersion)
            : base(string.Format(CultureInfo.InvariantCulture, "The license with activation key \"{0}\" was not found in the Product License Store for ({1})", activationKey, ProductIdFormatter.FormatNormalizedProductId(vendorProductVersion)))
        { }

        /// <summary>
        /// Construct a new exception instance. This constructor supports (among other things) serialization.
        /// </summary>
        protected LicenseNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
