using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalvavel.Agent;
using Jalvavel.Agent.Activation;
using Jalvavel.Agent.Configuration;
using Jalvavel.Agent.Configuration.Internal;
using Jalvavel.Agent.Configuration.Product.Activation.Internal;

// A vendor's application: example <licence server address> [store folder]
Uri licenseServer = new Uri(args[0]);
string storeRoot = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "jalvavel-example");

IAgentContext agent = AgentContext.For("stub");
agent.Configure(q => q.DisableLocalStore().AsInternalHardwareBoundPhase()
    .WithHardwareBoundStorage(storeRoot, folder => Console.WriteLine("Initialized " + folder.FullName), () => Environment.UserName)
    .CompleteWithDefaults());
IProductContext product = agent.ProductContextFor("Example Product", "1.0");
product.Configure(c => c.Activation.Customize(a => a
        .WithTaggingDefault()
        .WithTransmission(t => t.WithRetryPolicyDefault().WithBaseUriPolicy(n => licenseServer).CompleteWithDefaults())
        .WithDeviceLabelPolicy(d => d.SetDeviceLabel("Example workstation"))
        .CompleteWithDefaults())
    .CompleteWithDefaults());

product.Stores.Initialization().Initialize();
product.Stores.Initialization().Verify();

Console.WriteLine("Vendor: " + agent.VendorName);
foreach (var store in product.Stores.All())
{
    Console.WriteLine("Store: " + store.Name + " " + string.Join(", ", store.Metadata.Select(entry => entry.Key + "=" + entry.Value)));
}
Console.WriteLine("Licences: " + product.Licenses.All().Count());
Console.WriteLine("Feature 'Reports' valid: " + product.LocalFeatures.ValidContains("Reports"));

string key = "ABCD-EFGH-JKLM-NPQR-STUV-WXYZ";
var tags = new Dictionary<string, string> { ["Edition"] = "Standard" };
Console.WriteLine("Key " + key + " well formed: " + product.Activation.IsWellFormedKey(key));
Console.Write("Manual activation request:\n" + product.Activation.Advanced().CreateManualActivationRequest(key, tags));
try
{
    await product.Activation.OnlineActivateAsync(key, tags);
}
catch (ActivationServerException e)
{
    Console.WriteLine("Activation refused: " + e.Message);
}
