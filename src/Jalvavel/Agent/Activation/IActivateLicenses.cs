using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Jalvavel.Agent.Internal;

namespace Jalvavel.Agent.Activation
    {
    /// <summary>
    /// The Activation member provides access to a collection of functions used
    /// to activate a product.
    /// </summary>
    public interface IActivateLicenses : IHideObjectMembers
        {
        /// <summary>
        /// Check if a product key is well formed.
        /// </summary>
        /// <param name="activationKey">Activation key.</param>
        /// <returns>True if the activation key is well formed.</returns>
        bool IsWellFormedKey(string activationKey);

        /// <summary>
        /// <para>
        ///  Attempts to perform online activation.
        /// </para>
        /// </summary>
        /// <param name="activationKey">Activation key</param>
        /// <param name="state">By default, you should pass sender parameter as null.</param>
        /// <remarks>
        /// <para>
        /// This method throws exceptions if there are any problems with an activation. If the activation is successful, the agent
        /// will store the new license used for the activation in the appropriate stores.
        /// </para>
        /// </remarks>
        Task OnlineActivateAsync(string activationKey, object state);

        /// <summary>
        /// <para>Attempts to perform online activation.</para>
        /// </summary>
        /// <param name="activationKey">Activation key.</param>
        Task OnlineActivateAsync(string activationKey);

        /// <summary>
        /// Gets the current revision number of the License.
        /// </summary>
        /// <param name="activationKey">Activation key.</param>
        /// <returns>Returns a number that represents the current license revision for the given key.</returns>
        Task<int> GetCurrentLicenseRevisionAync(string activationKey);

        /// <summary>
        /// Attempt to perform online activation.
        /// <para>
        /// This method is deprecated.
        /// </para>
        /// </summary>
        /// <param name="activationKey">Activation key.</param>
        /// <param name="state">By default, you should pass sender parameter as null.</param>
        [Obsolete("This method has been deprecated. Please use the asynchronous version of this method: OnlineActivateAsync", false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        void OnlineActivate(string activationKey, object state);

        /// <summary>
        /// Attempt to perform online activation.
        /// <para>
        /// This method is deprecated.
        /// </para>
        /// </summary>
        /// <param name="activationKey">Activation key.</param>
        [Obsolete("This method has been deprecated. Please use the asynchronous version of this method: OnlineActivateAsync", false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        void OnlineActivate(string activationKey);
        }
    }
