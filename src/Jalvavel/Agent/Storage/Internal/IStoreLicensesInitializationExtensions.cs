/*
 * Exposes the configuration-store view of a license store by casting it, so the call throws
 * InvalidCastException when the instance does not also implement IInternalConfigurationStores.
 */
namespace Jalvavel.Agent.Storage.Internal
{
   public static class IStoreLicensesInitializationExtensions
   {
      public static IInternalConfigurationStores Configuration(this IStoreLicenses that)
      {
         return (IInternalConfigurationStores)that;
      }
   }
}
