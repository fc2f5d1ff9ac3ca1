using System;
using System.Runtime.Serialization;

namespace Jalvavel.Agent.Execution
{
    /// <summary>
    /// This exception is thrown by Cryptol methods that use licensed features (such as
    /// encryption and decryption) when the product is not licensed. The Cryptol methods
    /// in question will check the licensing status, and use in the context of an unlicensed
    /// installation will throw this exception.
    /// </summary>
    [SerializableAttribute]
    public class NotLicensedException : Exception
    {
        /// <summary>
        /// Construct a new exception instance.
        /// </summary>
        public NotLicensedException(string message)
            : this(message, null)
        { }

        /// <summary>
        /// Construct a new exception instance.
        /// </summary>
        public NotLicensedException(string message, Exception exception)
            : base(message, exception)
        { }

        /// <summary>
        /// Construct a new exception instance. This construvtor supports (among other things) serialization.
        /// </summary>
        protected NotLicensedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
