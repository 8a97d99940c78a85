using System;

namespace A
{
   internal sealed class YUB
   {
      /// <summary>
      /// Pairs with QSB, which creates CMB arrays of a given size.
      /// </summary>
      internal static nuint I(CMB[] I)
      {
         return (nuint)I.Length;
      }
   }
}
