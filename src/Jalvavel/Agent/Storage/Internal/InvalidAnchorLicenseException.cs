/*
 * Exception that carries only a message, with no inner exception and no product id.
 */
using System;

namespace Jalvavel.Agent.Storage.Internal
{
   public class InvalidAnchorLicenseException : Exception
   {
      public InvalidAnchorLicenseException(string message)
         : base(message)
      { }
   }
}
