// Stand-in for the vendor's licence (activation) server: LicenseServer <loopback address> <port>.
// It refuses every request until it is stopped.
using System;
using System.Net;
using System.Threading;
using LicenseServer;

using (var listener = new RefusingListener(IPAddress.Parse(args[0]), int.Parse(args[1]), Console.Out))
{
    Console.WriteLine("Licence server stand-in refusing every request at " + listener.Address);
    Thread.Sleep(Timeout.Infinite);
}
