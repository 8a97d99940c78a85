using System;

namespace A
{
   internal sealed class PVB
   {
      /// <summary>
      /// Empty array gives zero; a null array throws NullReferenceException before the cast.
      /// </summary>
      internal static nuint I(KRB[] I)
      {
         return (nuint)I.Length;
      }
   }
}
