// Stand-in for the vendor's licence (activation) server. It listens only on a loopback address and
// answers every HTTP request with a refusal and a fault code: it issues no licence, revision or
// token, whatever the request holds.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace LicenseServer
{
    public sealed class RefusingListener : IDisposable
    {
        public const string FaultCode = "NotIssuedHere";

        readonly TcpListener listener;
        readonly TextWriter log;

        /// <summary>
        /// Port 0 takes a free port; Address tells which.
        /// </summary>
        public RefusingListener(IPAddress address, int port, TextWriter log)
        {
            if (!IPAddress.IsLoopback(address))
            {
                throw new ArgumentException("The licence server stand-in listens on a loopback address only.", nameof(address));
            }
            this.log = log;
            listener = new TcpListener(address, port);
            listener.Start();
            var endpoint = (IPEndPoint)listener.LocalEndpoint;
            Address = new Uri("http://" + new IPEndPoint(endpoint.Address, endpoint.Port) + "/");
            Task.Run(AcceptAsync);
        }

        public Uri Address { get; }

        async Task AcceptAsync()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (SocketException)
                {
                    return;
                }
                _ = Task.Run(() => Refuse(client));
            }
        }

        void Refuse(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                var head = new StringBuilder();
                while (!head.ToString().EndsWith("\r\n\r\n"))
                {
                    int next = stream.ReadByte();
                    if (next < 0) return;
                    head.Append((char)next);
                }
                string[] lines = head.ToString().Split("\r\n");
                int length = 0;
                foreach (string header in lines)
                {
                    if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    {
                        length = int.Parse(header.Substring(15).Trim());
                    }
                }
                var body = new byte[length];
                stream.ReadExactly(body, 0, length);
                lock (log)
                {
                    log.WriteLine("Refused " + lines[0] + Environment.NewLine + Encoding.UTF8.GetString(body));
                    log.Flush();
                }
                byte[] answer = Encoding.UTF8.GetBytes("Fault: " + FaultCode);
                byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 403 Forbidden\r\nContent-Type: text/plain\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(response, 0, response.Length);
                stream.Write(answer, 0, answer.Length);
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
