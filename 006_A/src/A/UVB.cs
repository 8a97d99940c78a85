using System;

namespace A
{
   internal sealed class UVB
   {
      /// <summary>
      /// The count of ARB elements, including null slots, as an nuint.
      /// </summary>
      internal static nuint I(ARB[] I)
      {
         return (nuint)I.Length;
      }
   }
}
