using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Jalvavel.Agent.Storage
{
    /// <summary>
    /// Thrown by calls to Uninitialize() on a non-empty store - use Delete() when there are licenses
    /// </summary>
    [SerializableAttribute]
    public class StoreNotEmptyException : Exception
    {
        /// <summary>
        /// Construct a new exception instance.
        /// </summary>
        public StoreNotEmptyException(string storeName, Tuple<string, string, string> vendorProductVersion)
            : base(string.Format(CultureInfo.InvariantCulture, "The Product License Store named \"{0}\" for {1} is not empty and hence cannot be Unitialize()d. If you are sure you wish to have the licenses discarded, use " + typeof(IStoreLicenses).Name + ".Delete() to remove them beforehand.", storeName, ProductIdFormatter.FormatNormalizedProductId(vendorProductVersion)))
        { }

        /// <summary>
        /// Construct a new exception instance. This constructor supports (among other things) serialization.
        /// </summary>
        protected StoreNotEmptyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
