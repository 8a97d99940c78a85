using System;

namespace A
{
   internal sealed class WUB
   {
      /// <summary>
      /// The length of a GRB array as an nuint; a null array throws.
      /// </summary>
      internal static nuint I(GRB[] I)
      {
         return (nuint)I.Length;
      }
   }
}
