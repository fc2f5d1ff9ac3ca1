static internal class ProductAssemblies
{
   public static string ProductNamespace
   {
      get { return "Jalvavel.Agent"; }
   }

   public static string StandardNamespace
   {
      get { return "Jalvavel.AgentStandard"; }
   }

   internal static string GetAssemblyFileMask(string suffix)
   {
      // "Resources" gives "Jalvavel.Agent*.Resources.dll", which also matches assemblies under the
      // standard namespace.
      return ProductNamespace + "*." + suffix + ".dll";
   }
}
