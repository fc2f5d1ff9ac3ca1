using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Jalvavel.Agent.Internal;

namespace Jalvavel.Agent.Activation
    {
    /// <summary>
    /// The IActivateLicensesAdvanced member provides access to a collection of advanced functions used
    /// to activate a product.
    /// </summary>
    [CLSCompliant(false)]
    public interface IActivateLicensesAdvanced : IHideObjectMembers
        {
        /// <summary>
        /// Creates an activation request that can be sent to the back end.
        /// </summary>
        /// <param name="activationKey">Current activation key</param>
        /// <param name="state">By default, you should pass sender parameter as null.</param>
        byte[] CreateDeferredRequest(string activationKey, object state);

        /// <summary>
        /// Creates an activation request that can be sent to the back end.
        /// </summary>
        /// <param name="activationKey">Current activation key.</param>
        /// <param name="state">By default, you should pass sender parameter as null.</param>
        string CreateManualActivationRequest(string activationKey, object state);

        /// <summary>
        /// Sends a deferred activation request to the back end.
        /// </summary>
        /// <param name="requestBlob">Request.</param>
        /// <returns>Returns the response to the request.</returns>
        Task<byte[]> SendDeferredRequestAsync(byte[] requestBlob);

        /// <summary>
        /// Returns the current activation URL for this activation context.
        /// </summary>
        [Obsolete("Now parameterized by number previousAttempts, please use GenerateActivationAddress() instead")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        Uri ActivationUrl { get; }

        /// <summary>
        /// Returns the next activation address.
        /// </summary>
        /// <param name="previousAttempts">how many attempts have been made prior to this one</param>
        /// <returns>a Uri candidate to contact for this activation</returns>
        Uri GenerateActivationAddress(int previousAttempts);
        }
    }
