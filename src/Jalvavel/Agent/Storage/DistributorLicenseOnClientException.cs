using System;
using System.Runtime.Serialization;

namespace Jalvavel.Agent.Storage
{
    /// <summary>
    /// An attempt has been made to activate or install a license intended for a Software Potential
    /// Distributor on a Client machine. This is illegal as it implies raising the license limit from
    /// the negotiated number of simultaneous sessions.
    /// </summary>
    [SerializableAttribute]
    public class DistributorLicenseOnClientException : Exception
    {
        /// <summary>
        /// Construct a new exception instance.
        /// </summary>
        public DistributorLicenseOnClientException()
            : base("The supplied license is intended for operation via on a Software Potential Distributor service. Distributor licenses may only be Activated or Installed on a Software Potential Distributor.")
        { }

        /// <summary>
        /// Construct a new exception instance. This constructor supports (among other things) serialization.
        /// </summary>
        protected DistributorLicenseOnClientException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
