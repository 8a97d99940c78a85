using System;

namespace A
{
   internal sealed class VVB
   {
      /// <summary>
      /// An empty array gives zero; a null array throws NullReferenceException.
      /// </summary>
      internal static nuint I(ZQB[] I)
      {
         return (nuint)I.Length;
      }
   }
}
