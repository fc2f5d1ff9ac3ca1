/*
 * Builds the product activation settings through a chain of phase objects, each exposing only the
 * next allowed step, so the compiler enforces the order: tagging, transmission, device label,
 * completion. Every phase that records a setting holds the same ConfigurationStore and passes the
 * caller's delegate to AddCoreParameter under a short key. The keys are 'at' first, then inside
 * transmission 'rp', 'up' or 'sp', 'be' and 'pp', and finally 'ad'. Transmission is configured by
 * a nested delegate that runs to its end inside WithTransmission before the device label phase is
 * handed back. The tail and completed phases hold no store and only close a chain.
 */
using System;
using System.Net;
using Jalvavel.Agent.Internal;
using Jalvavel.Agent.Configuration;
using Jalvavel.Agent.Configuration.Product.Activation;

static class ActivationConfiguration
{
    /// <summary>
    /// Runs the caller's delegate once against a fresh commence phase and discards what it returns.
    /// The completed phase matters only because the delegate's return type can be met only by
    /// walking the whole chain. All settings reach the store as side effects of the calls made
    /// inside the delegate.
    /// </summary>
    public static void ConfigureActivation(ConfigurationFactory.ConfigurationStore store, Func<IProductActivationCommenceConfigurationPhase, IProductActivationCompletedConfigurationPhase> configure)
    {
        configure(new ActivationCommencePhase(store));
    }

    internal class ActivationCommencePhase : IProductActivationCommenceConfigurationPhase, IHideObjectMembers
    {
        /// <summary>
        /// The single store shared by every later phase; each phase passes this same reference on,
        /// so all keys of one chain go to one store.
        /// </summary>
        private readonly ConfigurationFactory.ConfigurationStore _store;
        public ActivationCommencePhase(ConfigurationFactory.ConfigurationStore store)
        {
            _store = store;
        }
        IProductActivationTransmissionConfigurationPhase IProductActivationCommenceConfigurationPhase.WithTagging(Action<IActivationTaggingContext> generate)
        {
            // Recorded before the next phase object is created, so the tagging delegate is already
            // in the store even if the rest of the chain is never called.
            _store.AddCoreParameter("at", generate);
            return new ActivationTransmissionPhase(_store);
        }
        /// <summary>
        /// Explicit IHideObjectMembers implementation, so GetType is reached through the interface;
        /// base.GetType() returns the runtime type of this phase, and every phase below repeats the
        /// pattern.
        /// </summary>
        Type IHideObjectMembers.GetType()
        {
            return base.GetType();
        }

        internal class ActivationTransmissionPhase : IProductActivationTransmissionConfigurationPhase, IHideObjectMembers
        {
            private readonly ConfigurationFactory.ConfigurationStore _store;
            public ActivationTransmissionPhase(ConfigurationFactory.ConfigurationStore store)
            {
                _store = store;
            }
            IProductActivationDeviceLabelConfigurationPhase IProductActivationTransmissionConfigurationPhase.WithTransmission(Func<IProductActivationTransmissionCommenceConfigurationPhase, IProductActivationTransmissionCompletedConfigurationPhase> configureActivationTransmission)
            {
                // Runs the nested transmission chain synchronously, so 'rp', the endpoint key,
                // 'be' and 'pp' are passed to the store before this method returns. They therefore
                // come before 'ad', which only the returned device label phase can add.
                TransmissionCommenceHelper.ConfigureTransmission(_store, configureActivationTransmission);
                return new DeviceLabelPhase(_store);
            }
            Type IHideObjectMembers.GetType()
            {
                return base.GetType();
            }

            internal static class TransmissionCommenceHelper
            {
                public static void ConfigureTransmission(ConfigurationFactory.ConfigurationStore store, Func<IProductActivationTransmissionCommenceConfigurationPhase, IProductActivationTransmissionCompletedConfigurationPhase> configure)
                {
                    // The completed transmission phase returned by the delegate is discarded;
                    // requiring that return type is what forces the caller through every
                    // transmission step.
                    configure(new TransmissionCommencePhase(store));
                }

                private class TransmissionCommencePhase : IProductActivationTransmissionCommenceConfigurationPhase, IHideObjectMembers
                {
                    private readonly ConfigurationFactory.ConfigurationStore _store;
                    public TransmissionCommencePhase(ConfigurationFactory.ConfigurationStore store)
                    {
                        _store = store;
                    }
                    IProductActivationTransmissionEndpointConfigurationPhase IProductActivationTransmissionCommenceConfigurationPhase.WithRetryPolicy(Func<Exception, int, bool> shouldRetry)
                    {
                        // Rejects a null retry policy at configuration time, naming the parameter,
                        // before anything is passed to the store under 'rp'.
                        if (shouldRetry == null) throw new ArgumentNullException("shouldRetry");
                        _store.AddCoreParameter("rp", shouldRetry);
                        return new TransmissionEndpointPhase(_store);
                    }
                    Type IHideObjectMembers.GetType()
                    {
                        return base.GetType();
                    }
                }

                /// <summary>
                /// Implements the endpoint interface without any interface method of its own; its
                /// two choices are internal and are reached through the WithBaseUriPolicy and
                /// WithSchemePolicy extensions, which cast the interface back to this class.
                /// </summary>
                internal class TransmissionEndpointPhase : IProductActivationTransmissionEndpointConfigurationPhase, IHideObjectMembers
                {
                    private readonly ConfigurationFactory.ConfigurationStore _store;
                    public TransmissionEndpointPhase(ConfigurationFactory.ConfigurationStore store)
                    {
                        _store = store;
                    }
                    /// <summary>
                    /// Both choices return a new hooks phase, so a fluent chain passes either 'up'
                    /// or 'sp' to the store, not both; only a caller keeping this object and
                    /// calling both methods would pass both keys.
                    /// </summary>
                    internal IProductActivationTransmissionHooksConfigurationPhase ApplyUriPolicy(Func<int, Uri> uriPolicy)
                    {
                        if (uriPolicy == null) throw new ArgumentNullException("uriPolicy");
                        _store.AddCoreParameter("up", uriPolicy);
                        return new TransmissionHooksPhase(_store);
                    }
                    internal IProductActivationTransmissionHooksConfigurationPhase ApplySchemePolicy(Func<int, string> schemePolicy)
                    {
                        if (schemePolicy == null) throw new ArgumentNullException("schemePolicy");
                        _store.AddCoreParameter("sp", schemePolicy);
                        return new TransmissionHooksPhase(_store);
                    }
                    Type IHideObjectMembers.GetType()
                    {
                        return base.GetType();
                    }

                    /// <summary>
                    /// Private, so callers see it only through the hooks interface; its one step
                    /// returns the proxy phase declared under ActivationCommencePhase.
                    /// </summary>
                    private class TransmissionHooksPhase : IProductActivationTransmissionHooksConfigurationPhase, IHideObjectMembers
                    {
                        private readonly ConfigurationFactory.ConfigurationStore _store;
                        public TransmissionHooksPhase(ConfigurationFactory.ConfigurationStore store)
                        {
                            _store = store;
                        }
                        IProductActivationTransmissionProxyConfigurationPhase IProductActivationTransmissionHooksConfigurationPhase.BeforeEachAttempt(Action<IActivationAttemptContext> beforeEachAttemptAction)
                        {
                            if (beforeEachAttemptAction == null) throw new ArgumentNullException("beforeEachAttemptAction");
                            _store.AddCoreParameter("be", beforeEachAttemptAction);
                            return new TransmissionProxyPhase(_store);
                        }
                        Type IHideObjectMembers.GetType()
                        {
                            return base.GetType();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Declared outside the endpoint nesting so the hooks phase can return it; its method is
        /// the last transmission step that passes anything to the store.
        /// </summary>
        internal class TransmissionProxyPhase : IProductActivationTransmissionProxyConfigurationPhase, IHideObjectMembers
        {
            private readonly ConfigurationFactory.ConfigurationStore _store;
            public TransmissionProxyPhase(ConfigurationFactory.ConfigurationStore store)
            {
                _store = store;
            }
            IProductActivationTransmissionConfigurationPhaseTail IProductActivationTransmissionProxyConfigurationPhase.WithProxyConfigurationPolicy(Func<Uri, IWebProxy> applyProxyConfigurationPolicy)
            {
                if (applyProxyConfigurationPolicy == null) throw new ArgumentNullException("applyProxyConfigurationPolicy");
                _store.AddCoreParameter("pp", applyProxyConfigurationPolicy);
                // The tail is built without the store, so no step after the proxy policy can
                // record a transmission setting.
                return new TransmissionTailPhase();
            }
            Type IHideObjectMembers.GetType()
            {
                return base.GetType();
            }

            private class TransmissionTailPhase : IProductActivationTransmissionConfigurationPhaseTail, IHideObjectMembers
            {
                /// <summary>
                /// Writes nothing to the store; the returned object only satisfies the return type
                /// the transmission delegate must produce.
                /// </summary>
                IProductActivationTransmissionCompletedConfigurationPhase IProductActivationTransmissionConfigurationPhaseTail.CompleteWithDefaults()
                {
                    return new TransmissionCompletedPhase();
                }
                Type IHideObjectMembers.GetType()
                {
                    return base.GetType();
                }

                /// <summary>
                /// Carries no state; an instance only shows that the transmission chain reached its
                /// end.
                /// </summary>
                private class TransmissionCompletedPhase : IProductActivationTransmissionCompletedConfigurationPhase, IHideObjectMembers
                {
                    Type IHideObjectMembers.GetType()
                    {
                        return base.GetType();
                    }
                }
            }
        }

        internal class DeviceLabelPhase : IProductActivationDeviceLabelConfigurationPhase, IHideObjectMembers
        {
            private readonly ConfigurationFactory.ConfigurationStore _store;
            public DeviceLabelPhase(ConfigurationFactory.ConfigurationStore store)
            {
                _store = store;
            }
            IProductActivationDeviceLabelTailConfigurationPhase IProductActivationDeviceLabelConfigurationPhase.WithDeviceLabelPolicy(Action<IActivationDeviceLabelContext> applyDeviceLabelCustomization)
            {
                // The last store write of the whole activation chain; only the tail and completed
                // phases follow, and neither holds the store.
                _store.AddCoreParameter("ad", applyDeviceLabelCustomization);
                return new DeviceLabelTailPhase();
            }
            Type IHideObjectMembers.GetType()
            {
                return base.GetType();
            }

            private class DeviceLabelTailPhase : IProductActivationDeviceLabelTailConfigurationPhase, IHideObjectMembers
            {
                IProductActivationCompletedConfigurationPhase IProductActivationDeviceLabelTailConfigurationPhase.CompleteWithDefaults()
                {
                    // Returns the marker that the delegate given to ConfigureActivation must
                    // produce; no store write happens here.
                    return new ActivationCompletedPhase();
                }
                Type IHideObjectMembers.GetType()
                {
                    return base.GetType();
                }

                private class ActivationCompletedPhase : IProductActivationCompletedConfigurationPhase, IHideObjectMembers
                {
                    Type IHideObjectMembers.GetType()
                    {
                        return base.GetType();
                    }
                }
            }
        }
    }
}
