using System;
using System.Runtime.Serialization;

namespace Jalvavel.Agent.Storage
{
    /// <summary>
    /// Licensing prohibits operation on a Virtual Machine
    /// </summary>
    [SerializableAttribute]
    public class VirtualMachineNotAllowedException : Exception
    {
        /// <summary>
        /// Construct a new exception instance.
        /// </summary>
        public VirtualMachineNotAllowedException()
            : base("The supplied license does not permit operation on a Virtual Machine. It will be necessary to obtain a license that does not impose this restriction to proceed.")
        { }

        /// <summary>
        /// Construct a new exception instance. This constructor supports (among other things) serialization.
        /// </summary>
        protected VirtualMachineNotAllowedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
