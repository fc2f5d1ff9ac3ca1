/*
 * Renders a three-part product id as quoted parts joined by slashes, and can first remove a
 * trailing contact suffix from the first part.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

internal static class ProductIdFormatter
{
   internal static string FormatNormalizedProductId(Tuple<string, string, string> productId)
   {
      return string.Format(CultureInfo.InvariantCulture, @"""{0}""/""{1}""/""{2}""", StripContactSuffix(productId.Item1), productId.Item2, productId.Item3);
   }
   
   internal static string FormatProductId(Tuple<string, string, string> productId)
   {
      return string.Format(CultureInfo.InvariantCulture, @"""{0}""/""{1}""/""{2}""", productId.Item1, productId.Item2, productId.Item3);
   }
   
   private static string StripContactSuffix(string value)
   {
      var match = Regex.Match(value, @"^(.*) - .*@.*$");

      if (!match.Success)
      {
         return value;
      }

      return match.Groups[1].Value;
   }
}
