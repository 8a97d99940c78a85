using System;

namespace A
{
   internal sealed class XUB
   {
      /// <summary>
      /// Pairs with RSB, which creates BMB arrays of a given size.
      /// </summary>
      internal static nuint I(BMB[] I)
      {
         return (nuint)I.Length;
      }
   }
}
