using System;

namespace A
{
   internal sealed class WVB
   {
      /// <summary>
      /// The length of a BRB array as an nuint; a null array throws.
      /// </summary>
      internal static nuint I(BRB[] I)
      {
         return (nuint)I.Length;
      }
   }
}
