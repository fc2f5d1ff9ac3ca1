/*
 * Holds one agent id's services for an assembly. The constructor builds a service locator from the
 * agent configuration and wires up factories. The execution, permutation and anchor contexts are
 * each created once, lazily. Stores, queries and activators are built anew on every request for a
 * product key. Per-product configuration sits in a dictionary that is filled either by Customize
 * or with defaults on first lookup. Every store, query and activator is keyed through
 * BuildStoreKey by the vendor name plus the product key.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Jalvavel.Agent.Activation;
using Jalvavel.Agent.Configuration.Product;
using Jalvavel.Agent.Internal.Contexts;
using Jalvavel.Agent.Internal.Contexts.Permutations;
using Jalvavel.Agent.Internal.CoreServices;
using Jalvavel.Agent.Storage;

internal class ProductContext : IProductContextInternal, IDisposable, IExtensionServiceResolver
{
    private readonly ServiceLocator serviceLocator;
    private readonly Lazy<IExecutionInvoker> execution;
    private readonly Lazy<IPermutationContext> permutationContext;
    private readonly Func<Tuple<string, string>, IStoreLicenses> storeLicenses;
    private readonly Func<Tuple<string, string>, IStoreUserTokens> storeUserTokens;
    private readonly Func<Tuple<string, string>, UserTokenQuery> userTokenQueries;
    private readonly Func<Tuple<string, string>, LicenseQuery> licenseQueries;
    private readonly Func<Tuple<string, string>, IActivateLicenses> activateLicenses;
    private readonly ConcurrentDictionary<Tuple<string, string>, IConfigurationData> productConfigurations;
    private readonly Lazy<IAnchorContext> anchorContext;

    internal ProductContext(string id, Assembly assembly, IConfigurationData configuration)
    {
        // The "cfg" entry gives the core services a delegate for per-product configuration
        // entries. Calling it for an unconfigured product creates and stores that product's
        // defaults.
        var extraParameters = new Tuple<string, object>[]
        {
            Tuple.Create<string, object>("cfg", new Func<Tuple<string, string>, ReadOnlyCollection<Tuple<string, object>>>(GetConfigurationEntries)),
        };

        serviceLocator = new ServiceLocatorFactory().CreateLocator(id, assembly, configuration.CoreParameters.Concat(extraParameters));
        permutationContext = new Lazy<IPermutationContext>(() => CreatePermutationContext());
        // Each of these Func fields runs its Create method on every call, so callers get a new
        // facade or query each time. Only the Lazy fields cache their result.
        storeLicenses = productKey => CreateStoreLicenses(productKey, configuration);
        storeUserTokens = productKey => CreateStoreUserTokens(productKey, configuration);
        userTokenQueries = productKey => CreateUserTokenQuery(productKey, configuration);
        execution = new Lazy<IExecutionInvoker>(() => CreateExecution(configuration));
        licenseQueries = productKey => CreateLicensing(productKey, configuration);
        activateLicenses = productKey => CreateActivateLicenses(productKey, configuration);
        // Concurrency level 1 and initial capacity 1. Product keys compare by tuple value, so
        // equal strings name the same product.
        productConfigurations = new ConcurrentDictionary<Tuple<string, string>, IConfigurationData>(1, 1);
        anchorContext = new Lazy<IAnchorContext>(() => CreateAnchorContext());
    }

    void IProductContextInternal.Customize(Tuple<string, string> productKey, Func<IProductCommenceConfigurationPhase, IProductCompletedConfigurationPhase> configure)
    {
        // TryAdd fails if the key already holds a configuration, including defaults stored earlier
        // by GetProductConfiguration. Customize must therefore run before any lookup through the
        // cfg delegate for that product.
        if (!productConfigurations.TryAdd(productKey, ProductConfigurator.ConfigureProduct(configure)))
        {
            throw new InvalidOperationException("Cannot re-Customize for Product: " + productKey + "; Please ensure you apply your customizations only once, at startup.");
        }
    }

    private IConfigurationData GetProductConfiguration(Tuple<string, string> productKey)
    {
        // Under a race the factory may run more than once, but only one configuration is stored
        // and every caller gets that one.
        return productConfigurations.GetOrAdd(productKey, key => CreateDefaultProductConfiguration(key));
    }

    private IConfigurationData CreateDefaultProductConfiguration(Tuple<string, string> productKey)
    {
        // The key is not used, so every unconfigured product gets the same defaults.
        return ProductConfigurator.ConfigureProduct(x => ProductDefaultsExtensions.CompleteProductConfiguration(x));
    }

    private ReadOnlyCollection<Tuple<string, object>> GetConfigurationEntries(Tuple<string, string> productKey)
    {
        return GetProductConfiguration(productKey).CoreParameters;
    }

    private IPermutationContext CreatePermutationContext()
    {
        return new PermutationContext(serviceLocator.ResolveService<ICorePermutationServices>());
    }

    private IStoreLicenses CreateStoreLicenses(Tuple<string, string> productKey, IConfigurationData configuration)
    {
        return new StoreFacade(configuration.StoreTypeIds, serviceLocator.ResolveService<ICoreStorageServices>(), BuildStoreKey(productKey));
    }

    private IStoreUserTokens CreateStoreUserTokens(Tuple<string, string> productKey, IConfigurationData configuration)
    {
        return new StoreFacade(configuration.StoreTypeIds, serviceLocator.ResolveService<ICoreStorageServices>(), BuildStoreKey(productKey));
    }

    private UserTokenQuery CreateUserTokenQuery(Tuple<string, string> productKey, IConfigurationData configuration)
    {
        return new UserTokenQuery(configuration.StoreTypeIds, serviceLocator.ResolveService<ICoreUserTokenService>(), BuildStoreKey(productKey));
    }

    private IExecutionInvoker CreateExecution(IConfigurationData configuration)
    {
        return new ExecutionContext(configuration.StoreTypeIds, serviceLocator.ResolveService<ICoreExecutionServices>());
    }

    private LicenseQuery CreateLicensing(Tuple<string, string> productKey, IConfigurationData configuration)
    {
        return new LicenseQuery(configuration.StoreTypeIds, serviceLocator.ResolveService<ICoreLicensingServices>(), BuildStoreKey(productKey));
    }

    private IActivateLicenses CreateActivateLicenses(Tuple<string, string> productKey, IConfigurationData configuration)
    {
        // The install delegate builds a fresh store for the same product key each time activation
        // installs licenses.
        return new LicenseActivator(licenses => storeLicenses(productKey).Install(licenses), configuration.StoreTypeIds, serviceLocator.ResolveService<ICoreActivationServices>(), BuildStoreKey(productKey));
    }

    private IAnchorContext CreateAnchorContext()
    {
        return new AnchorContext(serviceLocator.ResolveService<ICoreAnchoringServices>());
    }

    internal Tuple<string, string, string> BuildStoreKey(Tuple<string, string> productKey)
    {
        // The first call forces the permutation context and so the vendor-name fetch. For example,
        // vendor V with product key (P, 1) gives (V, P, 1).
        return Tuple.Create(permutationContext.Value.FetchVendorName(), productKey.Item1, productKey.Item2);
    }

    public void Dispose()
    {
        // Only the service locator is disposed here.
        serviceLocator.Dispose();
    }

    /// <summary>
    /// The invoker and its execution services are created on the first read of this property.
    /// </summary>
    internal IExecutionInvoker Execution => execution.Value;

    IPermutationContext IProductContextInternal.GetPermutationContext(string key)
    {
        // The key is ignored, so every caller shares the one permutation context.
        return permutationContext.Value;
    }

    LicenseQuery IProductContextInternal.GetLicenseQueries(Tuple<string, string> productKey)
    {
        return licenseQueries(productKey);
    }

    IActivateLicenses IProductContextInternal.GetActivation(Tuple<string, string> productKey)
    {
        return activateLicenses(productKey);
    }

    IStoreLicenses IProductContextInternal.GetStores(Tuple<string, string> productKey)
    {
        return storeLicenses(productKey);
    }

    IStoreUserTokens IProductContextInternal.GetUserTokenStore(Tuple<string, string> productKey)
    {
        return storeUserTokens(productKey);
    }

    UserTokenQuery IProductContextInternal.GetUserTokenQueries(Tuple<string, string> productKey)
    {
        return userTokenQueries(productKey);
    }

    IAnchorContext IProductContextInternal.GetAnchors()
    {
        return anchorContext.Value;
    }

    T IExtensionServiceResolver.Resolve<T>(string extensionName)
    {
        return serviceLocator.ResolveExtensionService<T>(extensionName);
    }
}
