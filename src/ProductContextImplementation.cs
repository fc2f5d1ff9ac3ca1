/*
 * Holds one product's name, version and service factories, and exposes them through
 * IProductContext with lazy creation. Configuration calls are forwarded to a sink delegate
 * supplied by the creator, and extension lookups go to a resolver obtained on each call.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Jalvavel.Agent;
using Jalvavel.Agent.Activation;
using Jalvavel.Agent.Configuration.Product;
using Jalvavel.Agent.Configuration.Product.Activation;
using Jalvavel.Agent.Internal;
using Jalvavel.Agent.Internal.Contexts;
using Jalvavel.Agent.Licensing;
using Jalvavel.Agent.Storage;

class ProductContextImplementation : IProductContext, IHideObjectMembers, IExtensionServiceResolver
{
    /// <summary>
    /// Passes the caller's composition function to the sink unchanged; what is done with it depends
    /// on the sink given to the constructor.
    /// </summary>
    [SuppressMessage("Microsoft.Security", "CA2116", Justification = "The type returned by Configuration is opaque and 'handleable' without issue")]
	void IProductContext.Configure(Func<IProductCommenceConfigurationPhase, IProductCompletedConfigurationPhase> compose)
	{
	    _configurationSink(compose);
	}

    public ProductContextImplementation(Action<Func<IProductCommenceConfigurationPhase, IProductCompletedConfigurationPhase>> configuration
       , Tuple<string, string> identification
       , Func<IActivateLicenses> activation
       , Func<LicenseQuery> licensing
       , Func<IStoreLicenses> store
       , Func<IStoreUserTokens> userTokenStore
       , Func<UserTokenQuery> userTokens
       , Func<IExtensionServiceResolver> extensionsResolver
	)
    {
        _extensionsResolver = extensionsResolver;

	    _configurationSink = configuration;

        // Item1 is the name and Item2 the version; a null tuple throws NullReferenceException
        // here.
        _productName = identification.Item1;
        _productVersion = identification.Item2;

	    // Each factory runs only on the first read of its property, and Lazy's default thread-safe
	    // mode runs it at most once even under concurrent reads; a factory that throws makes every
	    // later read throw the same exception.
	    _activation = new Lazy<IActivateLicenses>(activation);
        _licensing = new Lazy<LicenseQuery>(licensing);
        _store = new Lazy<IStoreLicenses>(store);
        _userTokenStore = new Lazy<IStoreUserTokens>(userTokenStore);
        _userTokens = new Lazy<UserTokenQuery>(userTokens);
    }
	
    string IProductContext.ProductName { get { return _productName; } }
    string IProductContext.ProductVersion { get { return _productVersion; } }

    IActivateLicenses IProductContext.Activation { get { return _activation.Value; } }
    /// <summary>
    /// Licenses, Features and LocalFeatures share one lazily created LicenseQuery, so its factory
    /// runs once for all three.
    /// </summary>
    IQueryLicenses IProductContext.Licenses { get { return _licensing.Value; } }
    IQueryFeatures IProductContext.Features { get { return _licensing.Value; } }
    IQueryLocalFeatures IProductContext.LocalFeatures { get { return _licensing.Value; } }

    IStoreLicenses IProductContext.Stores { get { return _store.Value; } }
    IStoreUserTokens IProductContext.UserTokenStore { get { return _userTokenStore.Value; } }
    IQueryUserTokens IProductContext.UserTokens { get { return _userTokens.Value; } }


    public override string ToString()
    {
        return "ProductContext( Name='" + _productName + "'; Version='" + _productVersion + "')";
    }

    T IExtensionServiceResolver.Resolve<T>(string extensionName)
    {
        // The resolver factory is called on every resolution, not cached.
        return _extensionsResolver().Resolve<T>(extensionName);
    }

    /// <summary>
    /// Explicit implementation that returns the runtime type of this object.
    /// </summary>
    Type IHideObjectMembers.GetType()
    {
        return base.GetType();
    }

    readonly Func<IExtensionServiceResolver> _extensionsResolver;
    readonly Lazy<IActivateLicenses> _activation;
    readonly Lazy<LicenseQuery> _licensing;
    readonly Lazy<IStoreLicenses> _store;
    readonly Lazy<IStoreUserTokens> _userTokenStore;
    readonly Lazy<UserTokenQuery> _userTokens;
    readonly string _productName;
    readonly string _productVersion;

    private readonly Action<Func<IProductCommenceConfigurationPhase, IProductCompletedConfigurationPhase>> _configurationSink;
}
