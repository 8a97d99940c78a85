using System;

namespace A
{
   internal sealed class XTB
   {
      /// <summary>
      /// The length of an NQB.FQB array as an nuint; a null array throws.
      /// </summary>
      internal static nuint I(NQB.FQB[] I)
      {
         return (nuint)I.Length;
      }
   }
}
