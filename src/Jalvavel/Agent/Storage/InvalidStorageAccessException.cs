/*
 * Storage exception for a permissions failure on the license store: it fixes a message telling the
 * user to run the application once elevated, and keeps the product id and the underlying exception
 * for diagnosis.
 */
using System;

namespace Jalvavel.Agent.Storage
{
   [Serializable]
   public sealed class InvalidStorageAccessException : StorageInaccessibleException
   {
      public InvalidStorageAccessException(Tuple<string, string, string> productId, Exception innerException)
         : base("An error has occurred in attempting to access the License Storage. The permissions have been incorrectly set on your license store. Please run your application once as an elevated user in order to repair the permissions.", productId, innerException)
      { }
   }
}
