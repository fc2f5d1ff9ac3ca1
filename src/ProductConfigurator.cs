/*
 * Builds product configuration data by running a caller's fluent chain against the store that
 * ConfigurationFactory.CreateConfiguration provides. The chain goes from the commence phase
 * through Activation and Customize to CompleteWithDefaults. Every phase object carries the same
 * store. In this file, only Customize writes to it, through
 * ActivationConfiguration.ConfigureActivation. The tail and completed phases hold no state, so
 * what the caller's delegate returns is discarded and only the writes to the store carry the
 * result.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Jalvavel.Agent.Internal;
using Product = Jalvavel.Agent.Configuration.Product;

internal static class ProductConfigurator
{
    public static IConfigurationData ConfigureProduct(Func<Product.IProductCommenceConfigurationPhase, Product.IProductCompletedConfigurationPhase> configure)
    {
        return ConfigurationFactory.CreateConfiguration(store =>
        {
            // The completed phase returned by configure is ignored; only the writes to the store
            // matter.
            configure(new ProductCommencePhase(store));
        });
    }

    private class ProductCommencePhase : Product.IProductCommenceConfigurationPhase, IHideObjectMembers
    {
        private readonly ConfigurationFactory.ConfigurationStore store;

        public ProductCommencePhase(ConfigurationFactory.ConfigurationStore configurationStore)
        {
            store = configurationStore;
        }

        Product.Activation.IProductActivationConfigurationPhase Product.IProductCommenceConfigurationPhase.Activation
        {
            get
            {
                // Each read of Activation creates a new phase object over the same store.
                return new ProductActivationPhase( store);
            }
        }

        Type IHideObjectMembers.GetType()
        {
            return GetType();
        }

        private class ProductActivationPhase : Product.Activation.IProductActivationConfigurationPhase, IHideObjectMembers
        {
            private readonly ConfigurationFactory.ConfigurationStore store;

            public ProductActivationPhase(ConfigurationFactory.ConfigurationStore configurationStore)
            {
                store = configurationStore;
            }

            Product.IProductConfigurationPhaseTail Product.Activation.IProductActivationConfigurationPhase.Customize(
                Func<Product.Activation.IProductActivationCommenceConfigurationPhase, Product.Activation.IProductActivationCompletedConfigurationPhase> configureActivation)
            {
                // Activation settings are written into the shared store before the tail is
                // returned.
                ActivationConfiguration.ConfigureActivation(store, configureActivation);
                // The tail holds no store, so any step after Customize cannot add more settings.
                return new ProductConfigurationTail();
            }

            Type IHideObjectMembers.GetType()
            {
                return GetType();
            }

            private class ProductConfigurationTail : Product.IProductConfigurationPhaseTail, IHideObjectMembers
            {
                public Product.IProductCompletedConfigurationPhase CompleteWithDefaults()
                {
                    // Returns a new completed-phase marker that carries no data.
                    return new ProductCompletedPhase();
                }

                Type IHideObjectMembers.GetType()
                {
                    return GetType();
                }

                private class ProductCompletedPhase : Product.IProductCompletedConfigurationPhase, IHideObjectMembers
                {
                    Type IHideObjectMembers.GetType()
                    {
                        return GetType();
                    }
                }
            }
        }
    }
}
