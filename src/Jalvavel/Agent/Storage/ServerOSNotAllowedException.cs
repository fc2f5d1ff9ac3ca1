using System;
using System.Runtime.Serialization;

namespace Jalvavel.Agent.Storage
{
    /// <summary>
    /// Licensing prohibits operation on a Server OS
    /// </summary>
    [SerializableAttribute]
    public class ServerOSNotAllowedException : Exception
    {
        /// <summary>
        /// Construct a new exception instance.
        /// </summary>
        public ServerOSNotAllowedException()
            : base("The supplied license does not permit operation on a Server OS. It will be necessary to obtain a license that does not impose this restriction to proceed.")
        { }

        /// <summary>
        /// Construct a new exception instance. This constructor supports (among other things) serialization.
        /// </summary>
        protected ServerOSNotAllowedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
