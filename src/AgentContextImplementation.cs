/*
 * Implements IAgentContext for one permutation id by forwarding each operation to closures that
 * Create supplies. All of those closures share one lazily obtained core-services object from
 * agentContexts.GetOrCreate. Nothing is fetched until a product context, the anchors, the vendor
 * name or an extension service is first needed. Whether the context counts as configured is asked
 * of agentContexts.Contains on every check, not cached. So Configure succeeds only while that
 * check is false, and ProductContextFor works only once it is true.
 */
using System;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using Jalvavel.Agent;
using Jalvavel.Agent.Configuration;
using Jalvavel.Agent.Storage;
using Jalvavel.Agent.Internal;
using Jalvavel.Agent.Configuration.Internal;
using Jalvavel.Agent.Internal.Contexts;

internal sealed class AgentContextImplementation : IAgentContext, IHideObjectMembers, IExtensionServiceResolver
{
    /// <summary>
    /// Computed once from the supplied vendor-name function on first read, then reused by
    /// VendorName and ToString.
    /// </summary>
    private readonly Lazy<string> vendorName;
    private readonly string permutationId;
    /// <summary>
    /// Receives the (productName, productVersion) pair and this context, and builds the product
    /// context that ProductContextFor returns.
    /// </summary>
    private readonly Func<Tuple<string, string>, IAgentContext, IProductContext> productContextFactoryMethod;
    private readonly Action<Func<IAgentCommenceConfigurationPhase, IAgentCompletedConfigurationPhase>> configureMethod;
    private readonly Func<bool> getIsConfiguredMethod;
    /// <summary>
    /// Created from serviceResolverFactory on the first Resolve call, so building the context never
    /// touches the core services.
    /// </summary>
    private readonly Lazy<IExtensionServiceResolver> serviceResolver;
    private readonly Func<IAnchorContext> internalGetAnchorContext;

    private AgentContextImplementation(string permutationId, Func<bool> getIsConfiguredMethod, Func<Tuple<string, string>, IAgentContext, IProductContext> productContextFactoryMethod, Func<IAnchorContext> internalGetAnchorContext, Func<string> getVendorName, Action<Func<IAgentCommenceConfigurationPhase, IAgentCompletedConfigurationPhase>> configureMethod, Func<IExtensionServiceResolver> serviceResolverFactory)
    {
        // Both Lazy wrappers only store their factories here; the vendor name and the resolver are
        // evaluated on first use.
        serviceResolver = new Lazy<IExtensionServiceResolver>(serviceResolverFactory);
        this.getIsConfiguredMethod = getIsConfiguredMethod;
        this.configureMethod = configureMethod;
        this.productContextFactoryMethod = productContextFactoryMethod;
        this.internalGetAnchorContext = internalGetAnchorContext;
        this.permutationId = permutationId;
        vendorName = new Lazy<string>(getVendorName);
    }

    internal static IAgentContext Create(AgentContextsInternal agentContexts, string permutationId, Assembly associatedAssembly)
    {
        // Shared by every closure below, so each Create call triggers at most one GetOrCreate for
        // its permutation id and assembly, however many of the delegates run.
        var coreServices = new Lazy<IProductContextInternal>(() => agentContexts.GetOrCreate(permutationId, associatedAssembly));
        // Casts the core-services object itself, so that object must also implement
        // IExtensionServiceResolver or the first Resolve throws InvalidCastException.
        Func<IExtensionServiceResolver> serviceResolverFactory = () => (IExtensionServiceResolver)coreServices.Value;

        // Argument order must match the private constructor: id, configured check, product
        // factory, anchors, vendor name, configure action, resolver factory.
        return new AgentContextImplementation(
            permutationId,
            () => agentContexts.Contains(permutationId),
            (productDetails, agentContext) => 
                new ProductContextImplementation
                (
                    configuration => coreServices.Value.Customize(productDetails, configuration),
                    productDetails,
                    () => coreServices.Value.GetActivation(productDetails),
                    () => coreServices.Value.GetLicenseQueries(productDetails),
                    () => coreServices.Value.GetStores(productDetails),
                    () => coreServices.Value.GetUserTokenStore(productDetails),
                    () => coreServices.Value.GetUserTokenQueries(productDetails),
                    serviceResolverFactory
                ),
            () => coreServices.Value.GetAnchors(),
            () => coreServices.Value.GetPermutationContext(permutationId).FetchVendorName(),
            configuration => agentContexts.Customize(permutationId, configuration, associatedAssembly),
            serviceResolverFactory
        );
    }

    /// <summary>Our unique Id, a potentially unlimited length string.</summary>
    string IAgentContext.PermutationId
    {
        get { return permutationId; }
    }

    /// <summary>Our vendor's name.</summary>
    string IAgentContext.VendorName
    {
        get 
        { 
            // The first read evaluates the lazy, which reaches coreServices.Value and so obtains
            // the core services if nothing else has yet.
            return vendorName.Value;
        }
    }

    /// <summary>Provides access to the Product Context for the given Product details.</summary>
    /// <remarks>Will throw if the AgentContext is not yet Configured()</remarks>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    IProductContext IAgentContext.ProductContextFor(string productName, string productVersion)
    {
        // Both null checks run before the configured check, so a null argument gives
        // ArgumentNullException even on an unconfigured context.
        if (productName == null)
        {
            throw new ArgumentNullException(nameof(productName));
        }
        if (productVersion == null)
        {
            throw new ArgumentNullException(nameof(productVersion));
        }
        if (!CheckConfigured())
        {
            // Building this message calls ToString, which reads the vendor name and so obtains the
            // core services.
            throw new InvalidOperationException($"{ToString()} has not yet been configured. Please ensure the relevant Configure() method has been called prior to attempting to use other methods.");
        }

        // Each call builds a new product context; for example, ProductContextFor("Editor", "2.0")
        // passes Tuple("Editor", "2.0") along with this context.
        return productContextFactoryMethod(Tuple.Create(productName, productVersion), this);
    }

    /// <summary>Provides a mechanism to test whether the AgentContext has been Configured or not.</summary>
    internal bool CheckConfigured()
    {
        // Re-evaluated on every call, so a configuration applied through another context for the
        // same permutation id is seen here too.
        return getIsConfiguredMethod();
    }
    /// <summary>Configures everything.</summary>
    /// <remarks>Will throw if IAgentContext.Configure() has already been called on this AgentContext</remarks>
    void IAgentContext.Configure(Func<IAgentCommenceConfigurationPhase, IAgentCompletedConfigurationPhase> composer)
    {
        // Rejects a second configuration once the permutation already counts as configured,
        // whichever call made it so.
        if (CheckConfigured())
        {
            throw new InvalidOperationException($"Configure may only be called once in the lifetime of {ToString()}.\r\n\r\nTypical reasons for this include:\r\n1) you've called Configure() multiple times in your code.\r\n2) you've triggered default initialization unintentionally by attempting to run Licensed code prior to running the Configure() sequence which is reporting this problem. \r\n3) your configuration code is inadvertently triggering Licensed code or otherwise accessing IAgentContext or IProductContext in the course of your Configure sequence (which default-initializes which leads to this being considered a re-Configuration).\r\n\r\nSolutions are as follows respectively:\r\n1) As the configuration is Frozen once applied, such calls would be either redundant or ambiguous and hence are not permitted. To ensure you only Configure once, you'll need to have an appropriate mechanism in place to ensure this. One such technique is to include the call in a static constructor. Typically one of the SoftwarePotential.Configuration NuGet packages will offer such a mechanism.\r\n2) The system will default-configure if you do not have a Configure() call in your system. This is sufficient to run code which is Protected but not Licensed (i.e. marked [Protect]). If you are intending to require a License for any code in your system, you need to prevent this implicit null configuration by ensuring Configure() is called [by you] ASAP on Application startup (or at a minimum before you attempt to run [Protect]ed or Licensed code). If you are using the SoftwarePotential.Configuration package, you should call SpAgent.Configuration.VerifyStoresInitialized() at the start of your Main() or equivalent. This ensures the Configure() call is triggered correctly.\r\n3) Ensure you do not add Licensing or Protection attributes or attempt to access any IProductContext or IAgentContext methods or properties in your Configuration code e.g. Protecting (or even using Sp.Agent.Product.Name in logging code before) your call to Configure() can cause this effect.");
        }
        // Hands the composer to agentContexts.Customize together with this permutation id and the
        // associated assembly.
        configureMethod(composer);
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "False positive.")]
    public override string ToString()
    {
        // Produces, for example, "AgentContext( Vendor='V'; PermutationId='P')"; reading the
        // vendor name may obtain the core services.
        return $"AgentContext( Vendor='{vendorName.Value}'; PermutationId='{permutationId}')";
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "False positive.")]
    T IExtensionServiceResolver.Resolve<T>(string extensionName)
    {
        // The extension name is passed through unchanged to the core-services resolver.
        return serviceResolver.Value.Resolve<T>(extensionName);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "False positive.")]
    internal IAnchorContext GetAnchorContext()
    {
        // Calls GetAnchors on the core services each time, with no caching at this level.
        return internalGetAnchorContext();
    }

    /// <summary>Hides reflected object members.</summary>
    /// <remarks>See IHideObjectMembers remarks for more information</remarks>
    Type IHideObjectMembers.GetType()
    {
        // The explicit interface member returns the runtime type of this object.
        return GetType();
    }
}
