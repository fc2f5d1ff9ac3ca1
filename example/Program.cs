using System;
using System.IO;
using System.Linq;
using Jalvavel.Agent;
using Jalvavel.Agent.Configuration;
using Jalvavel.Agent.Configuration.Internal;

// A vendor's application: example [store folder]
string storeRoot = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "jalvavel-example");

IAgentContext agent = AgentContext.For("stub");
agent.Configure(q => q.DisableLocalStore().AsInternalHardwareBoundPhase()
    .WithHardwareBoundStorage(storeRoot, folder => Console.WriteLine("Initialized " + folder.FullName), () => Environment.UserName)
    .CompleteWithDefaults());
IProductContext product = agent.ProductContextFor("Example Product", "1.0");

product.Stores.Initialization().Initialize();
product.Stores.Initialization().Verify();

Console.WriteLine("Vendor: " + agent.VendorName);
foreach (var store in product.Stores.All())
{
    Console.WriteLine("Store: " + store.Name + " " + string.Join(", ", store.Metadata.Select(entry => entry.Key + "=" + entry.Value)));
}
Console.WriteLine("Licences: " + product.Licenses.All().Count());
Console.WriteLine("Feature 'Reports' valid: " + product.LocalFeatures.ValidContains("Reports"));
