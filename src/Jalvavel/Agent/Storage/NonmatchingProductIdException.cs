using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Jalvavel.Agent.Storage
{
    /// <summary>
    /// Binary data supplied as a Product License Store (or an update thereto) is for an incorrect product (Vendor/Name/Version).
    /// </summary>
    [SerializableAttribute]
    public class NonmatchingProductIdException : Exception
    {
        /// <summary>
        /// Construct a new exception instance.
        /// </summary>
        public NonmatchingProductIdException(Tuple<string, string, string> expected, Tuple<string, string, string> actual)
            : base(string.Format(CultureInfo.InvariantCulture, "The License data supplied is not for the expected product ({0}). (Actual: {1})", ProductIdFormatter.FormatProductId(expected), ProductIdFormatter.FormatProductId(actual)))
        { }

        /// <summary>
        /// Construct a new exception instance. This constructor supports (among other things) serialization.
        /// </summary>
        protected NonmatchingProductIdException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
