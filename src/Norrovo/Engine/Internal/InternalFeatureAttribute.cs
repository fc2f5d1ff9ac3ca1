/*
 * Marks a method or constructor with a feature name and a code rule type, both exposed as strings.
 * The rule type defaults to Include; the public constructors leave the feature name empty, and
 * only derived classes can set it.
 */
using System;

namespace Norrovo.Engine.Internal
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public class InternalFeatureAttribute : Attribute
    {
        readonly string _featureName;
		readonly string _codeRuleType;

        public const string FEATURE_PROPERTY_NAME = "FeatureName";
        public const string CODE_RULE_TYPE_PROPERTY_NAME = "CodeRuleType";

        public InternalFeatureAttribute() : this(string.Empty)
        {
        }

        protected InternalFeatureAttribute(string featureName)
        {
            _codeRuleType = Norrovo.Engine.Internal.CodeRuleType.Include.ToString();
            _featureName = featureName;
        }

        public InternalFeatureAttribute(CodeRuleType codeRuleType) : this()
        {
            // this() first sets Include, then this line replaces it with the given rule type's
            // name.
            _codeRuleType = codeRuleType.ToString();
        }
        
        public string FeatureName => _featureName;
	    public string CodeRuleType => _codeRuleType;
    }
}
