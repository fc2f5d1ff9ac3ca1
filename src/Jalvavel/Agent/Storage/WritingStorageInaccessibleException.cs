/*
 * Storage exception signalling that a new license cannot be written to its store: it fixes the
 * message and keeps the product id and the underlying exception.
 */
using System;

namespace Jalvavel.Agent.Storage
{
   [Serializable]
   public sealed class WritingStorageInaccessibleException : StorageInaccessibleException
   {
      public WritingStorageInaccessibleException(Tuple<string, string, string> productId, Exception innerException)
         : base("An error has occurred indicating that it will not be possible to Write a new License to the associated License Store", productId, innerException)
      { }
   }
}
