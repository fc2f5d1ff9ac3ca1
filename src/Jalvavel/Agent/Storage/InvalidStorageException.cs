/*
 * Storage exception with a caller-supplied message and product id, which always passes null as the
 * inner exception.
 */
using System;

namespace Jalvavel.Agent.Storage
{
   [Serializable]
   public sealed class InvalidStorageException : StorageInaccessibleException
   {
      public InvalidStorageException(string message, Tuple<string, string, string> productId)
         : base(message, productId, null)
      { }
   }
}
