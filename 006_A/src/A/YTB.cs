using System;

namespace A
{
   internal sealed class YTB
   {
      /// <summary>
      /// The length of an NQB.IQB array as an nuint; a null array throws.
      /// </summary>
      internal static nuint I(NQB.IQB[] I)
      {
         return (nuint)I.Length;
      }
   }
}
