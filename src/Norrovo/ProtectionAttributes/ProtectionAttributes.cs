/*
 * Two sealed markers derived from InternalFeatureAttribute for methods and constructors:
 * FeatureAttribute carries a feature name, defaulting to "Execute", and ProtectAttribute carries
 * an empty name. Both keep the Include rule type.
 */
using System;
using Norrovo.Engine.Internal;

namespace Norrovo.ProtectionAttributes
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class FeatureAttribute : InternalFeatureAttribute
    {
        public FeatureAttribute()
            : this("Execute")
        {
        }

        public FeatureAttribute(string featureName)
            : base(featureName)
        {
        } 
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class ProtectAttribute : InternalFeatureAttribute
    {
        public ProtectAttribute()
        {
        }
    }
}
