// Stand-in for the vendor's permuted core (permutation id "stub"): protected code. No protection
// tool runs here, so a protected assembly keeps each protected method's body as a method named "_"
// and the method id in its 32-digit form, marked with the Feature or Protect attribute the method
// had. A feature's body runs only when the licensing service finds that feature valid.
using System;
using System.Collections.ObjectModel;
using System.Composition;
using System.Linq;
using System.Reflection;
using Jalvavel.Agent.Execution;
using Jalvavel.Agent.Internal.CoreServices;
using Norrovo.Engine.Execution.Internal;
using Norrovo.Engine.Internal;

namespace Jalvavel.Agent.Stub
{
    [Export("ICoreExecutionServices", typeof(object))]
    [ExportMetadata("PermutationId", Permutation.Id)]
    public class ExecutionServices : ICoreExecutionServices
    {
        public object ExecuteMethod(IExecutionEngineParams invocationParameters, Guid methodId, bool includeEmbeddedLicense,
            Tuple<string, string, string> productId, ReadOnlyCollection<Guid> storeTypeIds,
            string assemblyId, Assembly assembly, int permutationRevision)
        {
            string bodyName = "_" + methodId.ToString("N");
            MethodInfo body = assembly.GetTypes()
                .SelectMany(type => type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
                .Single(method => method.Name == bodyName && method.IsDefined(typeof(InternalFeatureAttribute), false));

            string featureName = body.GetCustomAttribute<InternalFeatureAttribute>(false).FeatureName;
            if (featureName.Length > 0 && !new LicensingServices().ValidFeaturesContains(featureName, storeTypeIds, productId))
            {
                throw new NotLicensedException("The feature '" + featureName + "' is not licensed for " + productId.Item1 + "/" + productId.Item2 + "/" + productId.Item3 + ".");
            }

            invocationParameters.ExtractParameters(body, out object instance, out object[] arguments);
            // What the body raises reaches the caller unwrapped.
            return body.Invoke(instance, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }
}
