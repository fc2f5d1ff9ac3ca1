/*
 * Activation services that deal in keys and product ids. A key can be checked with IsWellFormed. A
 * request blob, or a manual request string, is built from the key, a three-part product id, the
 * store type ids and a state object. The bytes are then sent with a two-part product id, and the
 * activation URL is computed from that id and the count of previous attempts.
 */
namespace Jalvavel.Agent.Internal.CoreServices
{
    using System;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;

    [CLSCompliant(false)]
    public interface ICoreActivationServices
    {
        bool IsWellFormed(string activationKey);

        byte[] CreateRequest(string activationKey, Tuple<string, string, string> productId, ReadOnlyCollection<Guid> storeTypeIds, object state);

        string CreateManualActivationRequest(string activationKey, Tuple<string, string, string> productId, ReadOnlyCollection<Guid> storeTypeIds, object state);

        Task<int> GetCurrentRevisionAync(string activationKey, Tuple<string, string> productId);

        Task<byte[]> SendRequestAsync(byte[] requestBlob, Tuple<string, string> productId);

        Uri ComputeActivationUrl(Tuple<string, string> productId, int previousAttempts);
    }
}
