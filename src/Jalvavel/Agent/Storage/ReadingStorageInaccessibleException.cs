/*
 * Storage exception raised around a failed read of a license record: it fixes the message and
 * keeps the product id and the causing exception.
 */
using System;

namespace Jalvavel.Agent.Storage
{
   [Serializable]
   public sealed class ReadingStorageInaccessibleException : StorageInaccessibleException
   {
      public ReadingStorageInaccessibleException(Tuple<string, string, string> productId, Exception innerException)
         : base("An error has occurred in attempting to read a License record from a License Store", productId, innerException)
      { }
   }
}
