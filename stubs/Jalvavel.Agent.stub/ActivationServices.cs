// Stand-in for the vendor's permuted core (permutation id "stub"): activation. Requests are plain
// text, sent over HTTP to the vendor's licence server; only that server makes licences, and the
// licence store installs none that it didn't issue for this environment.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Composition;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Jalvavel.Agent.Activation;
using Jalvavel.Agent.Configuration.Product.Activation;
using Jalvavel.Agent.Internal.CoreServices;

namespace Jalvavel.Agent.Stub
{
    [Export("ICoreActivationServices", typeof(object))]
    [ExportMetadata("PermutationId", Permutation.Id)]
    public class ActivationServices : ICoreActivationServices
    {
        // A host name under the reserved .invalid domain, so it never resolves.
        const string ActivationHost = "activation.stub.invalid";

        // Core parameters, imported by name from the agent's CoreParameters exports.
        [Import("cfg")] public object cfg { get; set; }
        [Import("gcv")] public object gcv { get; set; }

        /// <summary>
        /// Reads one of the product's settings (at, rp, up, sp, be, pp, ad); null where unset.
        /// </summary>
        object Setting(Tuple<string, string> product, string name)
        {
            var settings = ((Func<Tuple<string, string>, ReadOnlyCollection<Tuple<string, object>>>)cfg)(product);
            return settings.Where(setting => setting.Item1 == name).Select(setting => setting.Item2).FirstOrDefault();
        }

        public bool IsWellFormed(string activationKey)
        {
            return Regex.IsMatch(activationKey, "^[A-Za-z0-9]{4}(-[A-Za-z0-9]{4}){5}$");
        }

        public byte[] CreateRequest(string activationKey, Tuple<string, string, string> productId, ReadOnlyCollection<Guid> storeTypeIds, object state)
        {
            return Encoding.UTF8.GetBytes(CreateManualActivationRequest(activationKey, productId, storeTypeIds, state));
        }

        public string CreateManualActivationRequest(string activationKey, Tuple<string, string, string> productId, ReadOnlyCollection<Guid> storeTypeIds, object state)
        {
            if (!IsWellFormed(activationKey))
            {
                throw new ArgumentException("Malformed activation key", nameof(activationKey));
            }
            var product = Tuple.Create(productId.Item2, productId.Item3);
            var label = new DeviceLabelContext();
            ((Action<IActivationDeviceLabelContext>)Setting(product, "ad"))?.Invoke(label);
            var tagging = new TaggingContext(state);
            ((Action<IActivationTaggingContext>)Setting(product, "at"))?.Invoke(tagging);

            var request = new StringBuilder();
            request.AppendLine("Key: " + activationKey);
            request.AppendLine("Product: " + productId.Item1 + "/" + productId.Item2 + "/" + productId.Item3);
            request.AppendLine("DeviceLabel: " + label.DeviceLabel);
            foreach (var tag in tagging.Tags)
            {
                request.AppendLine("Tag: " + tag.Key + "=" + tag.Value);
            }
            foreach (Guid storeTypeId in storeTypeIds)
            {
                request.AppendLine("Store: " + storeTypeId);
            }
            if (gcv != null)
            {
                request.AppendLine("CustomValue: " + ((Func<string>)gcv)());
            }
            return request.ToString();
        }

        public async Task<int> GetCurrentRevisionAync(string activationKey, Tuple<string, string> productId)
        {
            byte[] response = await SendRequestAsync(Encoding.UTF8.GetBytes("Revision: " + activationKey + "\n"), productId);
            return int.Parse(Encoding.UTF8.GetString(response));
        }

        /// <summary>
        /// Tries n = 0, 1, ... until the server answers or the retry policy says no.
        /// </summary>
        public async Task<byte[]> SendRequestAsync(byte[] requestBlob, Tuple<string, string> productId)
        {
            for (int previousAttempts = 0; ; previousAttempts++)
            {
                Uri address = ComputeActivationUrl(productId, previousAttempts);
                ((Action<IActivationAttemptContext>)Setting(productId, "be"))?.Invoke(new AttemptContext(previousAttempts, address));
                var proxy = ((Func<Uri, IWebProxy>)Setting(productId, "pp"))?.Invoke(address);
                HttpResponseMessage response;
                try
                {
                    using (var client = new HttpClient(new HttpClientHandler { Proxy = proxy, UseProxy = proxy != null }))
                    {
                        response = await client.PostAsync(address, new ByteArrayContent(requestBlob));
                    }
                }
                catch (HttpRequestException e)
                {
                    var shouldRetry = (Func<Exception, int, bool>)Setting(productId, "rp");
                    if (shouldRetry != null && shouldRetry(e, previousAttempts))
                    {
                        continue;
                    }
                    throw ActivationTransmissionException.Create(e, previousAttempts, address, "Activation");
                }
                string body = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    // A refusal names its fault code as "Fault: <code>".
                    throw new ActivationServerException(null, body.StartsWith("Fault: ") ? body.Substring(7).Trim() : ((int)response.StatusCode).ToString());
                }
                return Encoding.UTF8.GetBytes(body);
            }
        }

        public Uri ComputeActivationUrl(Tuple<string, string> productId, int previousAttempts)
        {
            var uriPolicy = (Func<int, Uri>)Setting(productId, "up");
            if (uriPolicy != null)
            {
                return uriPolicy(previousAttempts);
            }
            return new Uri(((Func<int, string>)Setting(productId, "sp"))(previousAttempts) + "://" + ActivationHost + "/");
        }

        class TaggingContext : IActivationTaggingContext
        {
            public TaggingContext(object state)
            {
                State = state;
            }

            public object State { get; }

            public List<KeyValuePair<string, string>> Tags { get; } = new List<KeyValuePair<string, string>>();

            public void AddTag(string name, string value)
            {
                Tags.Add(new KeyValuePair<string, string>(name, value));
            }
        }

        class DeviceLabelContext : IActivationDeviceLabelContext
        {
            public string DeviceLabel { get; private set; } = string.Empty;

            public void SetDeviceLabel(string deviceLabel)
            {
                DeviceLabel = deviceLabel;
            }
        }

        class AttemptContext : IActivationAttemptContext
        {
            public AttemptContext(int previousAttempts, Uri address)
            {
                PreviousAttempts = previousAttempts;
                Address = address;
            }

            public int PreviousAttempts { get; }

            public Uri Address { get; }
        }
    }
}
