/*
 * Declares internal contracts shared across the agent: a string transform, the read-only view of
 * collected configuration data that ConfigurationStore implements, a disposable per-product
 * context that hands out stores, queries, activation and anchors keyed by a two-string product id,
 * an invoker that runs a method identified by Guid, and a provider of assemblies and string-pair
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using Jalvavel.Agent.Activation;
using Jalvavel.Agent.Configuration.Product;
using Jalvavel.Agent.Internal.Contexts;
using Jalvavel.Agent.Internal.Contexts.Permutations;
using Jalvavel.Agent.Storage;
using Norrovo.Engine.Execution.Internal;

internal interface IStringTransform
    {
    string Transform(string value);
    }

internal interface IConfigurationData
    {
    /// <summary>
    /// ConfigurationStore answers with a new snapshot on each read.
    /// </summary>
    ReadOnlyCollection<Guid> StoreTypeIds
        {
        get;
        }

    ReadOnlyCollection<Tuple<string, object>> CoreParameters
        {
        get;
        }
    }

internal interface IProductContextInternal : IDisposable
    {
    IPermutationContext GetPermutationContext(string permutationId);

    IStoreLicenses GetStores(Tuple<string, string> productId);

    UserTokenQuery GetUserTokenQueries(Tuple<string, string> productId);

    IStoreUserTokens GetUserTokenStore(Tuple<string, string> productId);

    IActivateLicenses GetActivation(Tuple<string, string> productId);

    LicenseQuery GetLicenseQueries(Tuple<string, string> productId);

    IAnchorContext GetAnchors();

    /// <summary>
    /// Takes the same composer shape as IProductContext.Configure, plus the product id it applies
    /// to.
    /// </summary>
    void Customize(Tuple<string, string> productId, Func<IProductCommenceConfigurationPhase, IProductCompletedConfigurationPhase> composer);
    }

internal interface IExecutionInvoker
    {
    /// <summary>
    /// The method to run is identified by a Guid within the given assembly, which assemblyId names.
    /// </summary>
    object Invoke(IExecutionEngineParams engineParams, Guid methodId, bool includeEmbeddedLicense, Tuple<string, string, string> productId, string assemblyId, Assembly assembly, int permutationRevision);
    }

internal interface IAssemblyProvider
    {
    IEnumerable<Assembly> GetAssemblies();

    IEnumerable<Tuple<string, string>> GetEntries();
    }
