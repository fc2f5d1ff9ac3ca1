/*
 * Activates licenses for one product by building a request from an activation key, sending it to
 * the activation service and passing the response bytes to an installer callback. Both online
 * activation paths route through the advanced interface. CreateDeferredRequest checks the key and
 * turns service ArgumentExceptions into a key-format error, SendDeferredRequestAsync posts the
 * blob, and installLicense receives the result. Activation comes in a blocking form and a
 * task-based form. Service calls that take a product and version receive only the second and third
 * items of the product id tuple.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Jalvavel.Agent.Activation;
using Jalvavel.Agent.Internal;
using Jalvavel.Agent.Internal.CoreServices;

internal class LicenseActivator : IActivateLicenses, IHideObjectMembers, IActivateLicensesAdvanced
{
   private readonly ICoreActivationServices activationServices;
   private readonly ReadOnlyCollection<Guid> storeTypeIds;
   /// <summary>
   /// Receives the response blob after a successful online send; nothing here inspects the blob
   /// first.
   /// </summary>
   private readonly Action<byte[]> installLicense;
   private readonly Tuple<string, string, string> productId;
   
   internal LicenseActivator(Action<byte[]> installLicense, ReadOnlyCollection<Guid> storeTypeIds, ICoreActivationServices activationServices, Tuple<string, string, string> productId)
   {
      this.productId = productId;
      this.installLicense = installLicense;
      this.storeTypeIds = storeTypeIds;
      this.activationServices = activationServices;
   }
   
   bool IActivateLicenses.IsWellFormedKey(string activationKey)
   {
      if (activationKey == null)
      {
         throw new ArgumentNullException("activationKey");
      }

      return this.activationServices.IsWellFormed(activationKey);
   }
   
   void IActivateLicenses.OnlineActivate(string activationKey)
   {
      ((IActivateLicenses)this).OnlineActivate(activationKey, null);
   }
   
   void IActivateLicenses.OnlineActivate(string activationKey, object state)
   {
      IActivateLicensesAdvanced advanced = this.AsAdvanced();

      byte[] requestBlob = advanced.CreateDeferredRequest(activationKey, state);

      byte[] responseBlob;
      
      try
      {
         // The send runs on a pool task and the caller blocks on Result, so any failure arrives
         // wrapped in an AggregateException.
         responseBlob = Task.Factory.StartNew(() => advanced.SendDeferredRequestAsync(requestBlob)).Unwrap().Result;
      }
      catch (AggregateException exception)
      {
         // Flattening unwraps nested aggregates so the first underlying exception is rethrown
         // instead of the wrapper; if there is none, the aggregate is rethrown unchanged.
         Exception inner = exception.Flatten().InnerException;

         if (inner == null)
         {
            throw;
         }

         throw inner;
      }

      this.installLicense(responseBlob);
   }
   
   Task IActivateLicenses.OnlineActivateAsync(string activationKey)
   {
      return ((IActivateLicenses)this).OnlineActivateAsync(activationKey, null);
   }
   
   Task IActivateLicenses.OnlineActivateAsync(string activationKey, object state)
   {
      // Request creation also runs inside the task, so a null or malformed key faults the returned
      // task instead of throwing synchronously.
      return Task.Factory.StartNew(() =>
      {
         IActivateLicensesAdvanced advanced = this.AsAdvanced();

         byte[] requestBlob = advanced.CreateDeferredRequest(activationKey, state);

         return advanced.SendDeferredRequestAsync(requestBlob);

      }).Unwrap().ThenAsync(responseBlob =>
      {
         // Install runs on its own task once the response arrives; the integer only gives
         // ThenAsync a result type, and callers see a plain Task.
         return Task.Factory.StartNew(() =>
         {
            this.installLicense(responseBlob);

            return 42;
         });
      });
   }
   
   Task<int> IActivateLicenses.GetCurrentLicenseRevisionAync(string activationKey)
   {
      // The service call starts on a pool thread, and Unwrap exposes its inner task as the result;
      // the key is passed to the service without a null check here.
      return Task.Factory.StartNew(() =>
      {
         return this.activationServices.GetCurrentRevisionAync(activationKey, this.ProductAndVersion());

      }).Unwrap();
   }
   
   internal IActivateLicensesAdvanced AsAdvanced()
   {
      return this;
   }
   
   byte[] IActivateLicensesAdvanced.CreateDeferredRequest(string activationKey, object state)
   {
      if (activationKey == null)
      {
         throw new ArgumentNullException("activationKey");
      }

      try
      {
         return this.activationServices.CreateRequest(activationKey, this.productId, this.storeTypeIds, state);
      }
      catch (ArgumentException)
      {
         // Any ArgumentException from the service, whatever its cause, is replaced by the same
         // key-format error that names the supplied key.
         throw InvalidKeyFormat(activationKey);
      }
   }
   
   string IActivateLicensesAdvanced.CreateManualActivationRequest(string activationKey, object state)
   {
      if (activationKey == null)
      {
         throw new ArgumentNullException("activationKey");
      }

      try
      {
         // Uses the same product id and store type ids as the online request, but returns text for
         // manual activation instead of bytes.
         return this.activationServices.CreateManualActivationRequest(activationKey, this.productId, this.storeTypeIds, state);
      }
      catch (ArgumentException)
      {
         throw InvalidKeyFormat(activationKey);
      }
   }
   
   private static Exception InvalidKeyFormat(string activationKey)
   {
      return new ArgumentException("Supplied key '" + activationKey + "' does not adhere to standard Activation Key format rules. The " + typeof(IActivateLicenses).Name + ".IsWellFormedKey() predicate can be used to test validity.", "activationKey");
   }

   Task<byte[]> IActivateLicensesAdvanced.SendDeferredRequestAsync(byte[] requestBlob)
   {
      if (requestBlob == null)
      {
         throw new ArgumentNullException("requestBlob");
      }

      return this.activationServices.SendRequestAsync(requestBlob, this.ProductAndVersion());
   }
   
   Uri IActivateLicensesAdvanced.ActivationUrl
   {
      // The address for a first attempt, with zero previous attempts.
      get { return this.AsAdvanced().GenerateActivationAddress(0); }
   }
   
   Uri IActivateLicensesAdvanced.GenerateActivationAddress(int previousAttempts)
   {
      return this.activationServices.ComputeActivationUrl(this.ProductAndVersion(), previousAttempts);
   }
   
   private Tuple<string, string> ProductAndVersion()
   {
      // Drops the first item: for a tuple ("A", "B", "C") this yields ("B", "C").
      return Tuple.Create(this.productId.Item2, this.productId.Item3);
   }
}
