/*
 * Drives the licensing agent as a vendor's application would. It configures the agent and one
 * product, sets up and checks the licence stores, and prints what the agent reports. It then
 * builds a manual activation request, attempts online activation and calls two protected methods.
 * A server refusal of activation and an unlicensed feature are both caught, so the run goes on to
 * the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalvavel.Agent;
using Jalvavel.Agent.Activation;
using Jalvavel.Agent.Configuration;
using Jalvavel.Agent.Configuration.Internal;
using Jalvavel.Agent.Configuration.Product.Activation.Internal;
using Jalvavel.Agent.Execution;
using Norrovo.Engine.Execution.Internal;
using Norrovo.ProtectionAttributes;

// A vendor's application: example <licence server address> [store folder]
Uri licenseServer = new Uri(args[0]);
// Without a second argument, the stores go under a jalvavel-example folder in the user's temp
// directory.
string storeRoot = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "jalvavel-example");

IAgentContext agent = AgentContext.For("stub");
// The storage callback prints each folder it is handed as initialized, and the last lambda
// supplies the current user name each time it is asked.
agent.Configure(q => q.DisableLocalStore().AsInternalHardwareBoundPhase()
    .WithHardwareBoundStorage(storeRoot, folder => Console.WriteLine("Initialized " + folder.FullName), () => Environment.UserName)
    .CompleteWithDefaults());
IProductContext product = agent.ProductContextFor("Example Product", "1.0");
// The base URI policy ignores the attempt number n, so every attempt, retries included, goes to
// the same server from args[0].
product.Configure(c => c.Activation.Customize(a => a
        .WithTaggingDefault()
        .WithTransmission(t => t.WithRetryPolicyDefault().WithBaseUriPolicy(n => licenseServer).CompleteWithDefaults())
        .WithDeviceLabelPolicy(d => d.SetDeviceLabel("Example workstation"))
        .CompleteWithDefaults())
    .CompleteWithDefaults());

product.Stores.Initialization().Initialize();
// Verify comes after Initialize so that it checks stores that have just been set up.
product.Stores.Initialization().Verify();

Console.WriteLine("Vendor: " + agent.VendorName);
foreach (var store in product.Stores.All())
{
    Console.WriteLine("Store: " + store.Name + " " + string.Join(", ", store.Metadata.Select(entry => entry.Key + "=" + entry.Value)));
}
Console.WriteLine("Licences: " + product.Licenses.All().Count());
// Reports is the feature named on the body behind Protected.Report, so this line predicts whether
// that call below is refused.
Console.WriteLine("Feature 'Reports' valid: " + product.LocalFeatures.ValidContains("Reports"));

string key = "ABCD-EFGH-JKLM-NPQR-STUV-WXYZ";
var tags = new Dictionary<string, string> { ["Edition"] = "Standard" };
Console.WriteLine("Key " + key + " well formed: " + product.Activation.IsWellFormedKey(key));
Console.Write("Manual activation request:\n" + product.Activation.Advanced().CreateManualActivationRequest(key, tags));
try
{
    // Only a server refusal is caught here, and any other failure ends the program.
    await product.Activation.OnlineActivateAsync(key, tags);
}
catch (ActivationServerException e)
{
    Console.WriteLine("Activation refused: " + e.Message);
}

Console.WriteLine("Protected Add(2, 3): " + Protected.Add(2, 3));
try
{
    Console.WriteLine(Protected.Report());
}
catch (NotLicensedException e)
{
    Console.WriteLine("Feature refused: " + e.Message);
}

/// <summary>
/// Protected methods as the protection tool leaves them: each hands its call to the agent, and its
/// body stays as "_" and the method id, marked as the method was.
/// </summary>
static class Protected
{
    // The header resource "_" + AssemblyId (header.bin) names permutation "stub" and the product.
    const string AssemblyId = "bf8e9bd4ac21475498f90b39d63d5c13";

    public static int Add(int a, int b)
    {
        // The id string is the hyphenated form of the hex digits in the body method's name, so
        // renaming one breaks the link. The arguments go in parameter order, and the object result
        // is unboxed to int.
        return (int)ExecutionServices.ExecuteMethod(null, "926911ce-8d21-4c23-9482-78dc6abfc16c", AssemblyId, new object[] { a, b }, null, null);
    }

    [Protect]
    static int _926911ce8d214c23948278dc6abfc16c(int a, int b)
    {
        return a + b;
    }

    public static string Report()
    {
        return (string)ExecutionServices.ExecuteMethod(null, "66f0a315-f627-4dd8-9c0a-44bc17003df5", AssemblyId, new object[0], null, null);
    }

    [Feature("Reports")]
    static string _66f0a315f6274dd89c0a44bc17003df5()
    {
        return "Monthly report";
    }
}
