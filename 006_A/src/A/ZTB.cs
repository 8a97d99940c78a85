using System;

namespace A
{
   internal sealed class ZTB
   {
      /// <summary>
      /// The length of an NQB.JQB array as an nuint; a null array throws.
      /// </summary>
      internal static nuint I(NQB.JQB[] I)
      {
         return (nuint)I.Length;
      }
   }
}
