using System;
using Jalvavel.Agent.Activation;
using Jalvavel.Agent.Configuration.Product;
using Jalvavel.Agent.Internal;
using Jalvavel.Agent.Internal.Contexts;
using Jalvavel.Agent.Licensing;
using Jalvavel.Agent.Storage;

namespace Jalvavel.Agent
    {
    /// <summary>
    /// <para>
    /// An IProductContext object is the interface by which you can manage the license
    /// state of a single software product.</para>
    /// </summary>
    /// <example>
    /// The following example shows you how to get a product context.
    /// <code>
    /// var context = agent.ProductContextFor("My Product", "0.0.0.1");
    /// </code>
    /// </example>
    /// <example>
    /// The following example shows you how to activate your software product with a string key.
    /// <code>string yourProductKeyHere = "XXXX-XXXX-XXXX-XXXX-XXXX-XXXX";
    /// context.Activation.OnlineActivate(yourProductKeyHere, null);
    /// </code>
    /// </example>
    public interface IProductContext : IHideObjectMembers
        {
        /// <summary>
        /// Returns the name of the product to which this product context belongs.
        /// </summary>
        string ProductName
            {
            // Together with ProductVersion, this forms the identity the context was created for
            // with ProductContextFor.
            get;
            }

        /// <summary>
        /// Returns a string that represents the version of the product to which this
        /// product context applies.
        /// </summary>
        string ProductVersion
            {
            get;
            }


        /// <summary>
        /// Returns an object that you can use to activate the product.
        /// </summary>
        IActivateLicenses Activation
            {
            // Activation failures surface as exceptions, not return values, as described on
            // IActivateLicenses.
            get;
            }

        /// <summary>
        /// Returns an object that you can use to access product license information.
        /// </summary>
        IQueryLicenses Licenses
            {
            get;
            }

        /// <summary>
        /// Returns an object that enables you to access feature information by its unique ID.
        /// </summary>
        [Obsolete("This property has been renamed. Please change your code to use the new name: LocalFeatures")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        IQueryFeatures Features
            {
            // Retained only so older callers still compile. It is hidden from the editor and
            // points callers to LocalFeatures.
            get;
            }

        /// <summary>
        /// Returns an object that enables you to access local-feature information by its unique ID.
        /// </summary>
        IQueryLocalFeatures LocalFeatures
            {
            get;
            }

        /// <summary>
        /// Returns an object that you can use to access license stores.
        /// </summary>
        IStoreLicenses Stores
            {
            // Stores hold the licenses that activation writes into.
            get;
            }

        /// <summary>
        /// Returns an object that you can use to access context-specific stores of user tokens.
        /// </summary>
        IStoreUserTokens UserTokenStore
            {
            // This store is tied to this product context, not shared with other products.
            get;
            }

        /// <summary>
        /// Returns an object that you can use to access context-specific user information.
        /// </summary>
        IQueryUserTokens UserTokens
            {
            get;
            }

        /// <summary>
        /// Configures this product context.
        /// </summary>
        void Configure(Func<IProductCommenceConfigurationPhase, IProductCompletedConfigurationPhase> composer);
        }
    }
