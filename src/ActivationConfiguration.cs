using System;
using System.Net;
using Jalvavel.Agent.Internal;
using Jalvavel.Agent.Configuration;
using Jalvavel.Agent.Configuration.Product.Activation;

/// <summary>
/// Entry point of the activation configuration chain. Each phase object writes one named core
/// parameter into the shared store and hands back the next phase, so the interface types fix the
/// order: tagging, then transmission, then device label.
/// </summary>
static class ActivationConfiguration
{
    /// <summary>
    /// The caller's delegate drives the chain. Its returned completed-phase object is discarded;
    /// only the parameters written to the store along the way have any effect.
    /// </summary>
    public static void ConfigureActivation(ConfigurationFactory.ConfigurationStore pc, Func<Jalvavel.Agent.Configuration.Product.Activation.IProductActivationCommenceConfigurationPhase, Jalvavel.Agent.Configuration.Product.Activation.IProductActivationCompletedConfigurationPhase> pc_)
    {
        pc_(new ActivationCommencePhase(pc));
    }

    /// <summary>
    /// Holds only a reference to the store, never a copy. Every later phase receives the same
    /// store, so all parameters land in one place.
    /// </summary>
    internal class ActivationCommencePhase : IProductActivationCommenceConfigurationPhase, IHideObjectMembers
    {
        private readonly ConfigurationFactory.ConfigurationStore _pc;
        public ActivationCommencePhase(ConfigurationFactory.ConfigurationStore pc)
        {
            _pc = pc;
        }
        IProductActivationTransmissionConfigurationPhase IProductActivationCommenceConfigurationPhase.WithTagging(Action<IActivationTaggingContext> generate)
        {
            // Stored under "at" with no null check, unlike the transmission hooks. A null action
            // is therefore recorded as given.
            _pc.AddCoreParameter("at", generate);
            return new ActivationTransmissionPhase(_pc);
        }
        /// <summary>
        /// Explicit IHideObjectMembers implementation. It returns the runtime type as
        /// object.GetType would, and the same pattern repeats on every phase below.
        /// </summary>
        Type IHideObjectMembers.GetType()
        {
            return base.GetType();
        }

        internal class ActivationTransmissionPhase : IProductActivationTransmissionConfigurationPhase, IHideObjectMembers
        {
            private readonly ConfigurationFactory.ConfigurationStore _pc;
            public ActivationTransmissionPhase(ConfigurationFactory.ConfigurationStore pc)
            {
                _pc = pc;
            }
            IProductActivationDeviceLabelConfigurationPhase IProductActivationTransmissionConfigurationPhase.WithTransmission(Func<IProductActivationTransmissionCommenceConfigurationPhase, IProductActivationTransmissionCompletedConfigurationPhase> configureActivationTranmission)
            {
                // The nested transmission chain runs to completion inside this call before the
                // device label phase is returned. All transmission parameters are therefore in the
                // store before "ad" can be added.
                TransmissionCommenceHelper.ConfigureTransmission(_pc, configureActivationTranmission);
                return new DeviceLabelPhase(_pc);
            }
            Type IHideObjectMembers.GetType()
            {
                return base.GetType();
            }

            /// <summary>
            /// Runs the transmission sub-chain: retry policy, then endpoint (URI or scheme), then
            /// the per-attempt hook, then proxy.
            /// </summary>
            internal static class TransmissionCommenceHelper
            {
                public static void ConfigureTransmission(ConfigurationFactory.ConfigurationStore pc, Func<IProductActivationTransmissionCommenceConfigurationPhase, IProductActivationTransmissionCompletedConfigurationPhase> pc_)
                {
                    pc_(new TransmissionCommencePhase(pc));
                }

                private class TransmissionCommencePhase : IProductActivationTransmissionCommenceConfigurationPhase, IHideObjectMembers
                {
                    private readonly ConfigurationFactory.ConfigurationStore _pc;
                    public TransmissionCommencePhase(ConfigurationFactory.ConfigurationStore pc)
                    {
                        _pc = pc;
                    }
                    IProductActivationTransmissionEndpointConfigurationPhase IProductActivationTransmissionCommenceConfigurationPhase.WithRetryPolicy(Func<Exception, int, bool> shouldRetry)
                    {
                        // The check runs before storing, so a rejected call leaves "rp" unset and
                        // yields no next phase.
                        if (shouldRetry == null) throw new ArgumentNullException("shouldRetry");
                        _pc.AddCoreParameter("rp", shouldRetry);
                        return new TransmissionEndpointPhase(_pc);
                    }
                    Type IHideObjectMembers.GetType()
                    {
                        return base.GetType();
                    }
                }

                /// <summary>
                /// Internal rather than private because the endpoint extension methods cast to this
                /// exact type to reach ApplyUriPolicy and ApplySchemePolicy.
                /// </summary>
                internal class TransmissionEndpointPhase : IProductActivationTransmissionEndpointConfigurationPhase, IHideObjectMembers
                {
                    private readonly ConfigurationFactory.ConfigurationStore _pc;
                    public TransmissionEndpointPhase(ConfigurationFactory.ConfigurationStore pc)
                    {
                        _pc = pc;
                    }
                    /// <summary>
                    /// Exactly one of the two endpoint methods runs per chain, since both return
                    /// the hooks phase. As a result, either "up" or "sp" is stored, not both.
                    /// </summary>
                    internal IProductActivationTransmissionHooksConfigurationPhase ApplyUriPolicy(Func<int, Uri> uriPolicy)
                    {
                        if (uriPolicy == null) throw new ArgumentNullException("uriPolicy");
                        _pc.AddCoreParameter("up", uriPolicy);
                        return new TransmissionHooksPhase(_pc);
                    }
                    internal IProductActivationTransmissionHooksConfigurationPhase ApplySchemePolicy(Func<int, string> schemePolicy)
                    {
                        if (schemePolicy == null) throw new ArgumentNullException("schemePolicy");
                        _pc.AddCoreParameter("sp", schemePolicy);
                        return new TransmissionHooksPhase(_pc);
                    }
                    Type IHideObjectMembers.GetType()
                    {
                        return base.GetType();
                    }

                    private class TransmissionHooksPhase : IProductActivationTransmissionHooksConfigurationPhase, IHideObjectMembers
                    {
                        private readonly ConfigurationFactory.ConfigurationStore _pc;
                        public TransmissionHooksPhase(ConfigurationFactory.ConfigurationStore pc)
                        {
                            _pc = pc;
                        }
                        IProductActivationTransmissionProxyConfigurationPhase IProductActivationTransmissionHooksConfigurationPhase.BeforeEachAttempt(Action<IActivationAttemptContext> beforeEachAttemptAction)
                        {
                            if (beforeEachAttemptAction == null) throw new ArgumentNullException("beforeEachAttemptAction");
                            _pc.AddCoreParameter("be", beforeEachAttemptAction);
                            return new TransmissionProxyPhase(_pc);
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
        /// Declared beside ActivationTransmissionPhase instead of inside the endpoint nesting.
        /// TransmissionHooksPhase can still construct it because nested types may reach their
        /// enclosing types' members.
        /// </summary>
        internal class TransmissionProxyPhase : IProductActivationTransmissionProxyConfigurationPhase, IHideObjectMembers
        {
            private readonly ConfigurationFactory.ConfigurationStore _pc;
            public TransmissionProxyPhase(ConfigurationFactory.ConfigurationStore pc)
            {
                _pc = pc;
            }
            IProductActivationTransmissionConfigurationPhaseTail IProductActivationTransmissionProxyConfigurationPhase.WithProxyConfigurationPolicy(Func<Uri, IWebProxy> applyProxyConfigurationPolicy)
            {
                if (applyProxyConfigurationPolicy == null) throw new ArgumentNullException("applyProxyConfigurationPolicy");
                _pc.AddCoreParameter("pp", applyProxyConfigurationPolicy);
                // The tail and completed phases take no store. Completing with defaults adds
                // nothing, and any transmission parameter never set stays at its default in
                // CoreParameters.
                return new TransmissionTailPhase();
            }
            Type IHideObjectMembers.GetType()
            {
                return base.GetType();
            }

            private class TransmissionTailPhase : IProductActivationTransmissionConfigurationPhaseTail, IHideObjectMembers
            {
                IProductActivationTransmissionCompletedConfigurationPhase IProductActivationTransmissionConfigurationPhaseTail.CompleteWithDefaults()
                {
                    return new TransmissionCompletedPhase();
                }
                Type IHideObjectMembers.GetType()
                {
                    return base.GetType();
                }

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
            private readonly ConfigurationFactory.ConfigurationStore _pc;
            public DeviceLabelPhase(ConfigurationFactory.ConfigurationStore pc)
            {
                _pc = pc;
            }
            IProductActivationDeviceLabelTailConfigurationPhase IProductActivationDeviceLabelConfigurationPhase.WithDeviceLabelPolicy(Action<IActivationDeviceLabelContext> applyDeviceLabelCustomization)
            {
                // Stored under "ad" without a null check, like the tagging action.
                _pc.AddCoreParameter("ad", applyDeviceLabelCustomization);
                // The rest of the chain writes nothing more, so this is the last parameter this
                // configuration contributes.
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
