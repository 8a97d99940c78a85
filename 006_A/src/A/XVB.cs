using System;

namespace A
{
   internal sealed class XVB
   {
      /// <summary>
      /// The length of an NRB array as an nuint; a null array throws.
      /// </summary>
      internal static nuint I(NRB[] I)
      {
         return (nuint)I.Length;
      }
   }
}
