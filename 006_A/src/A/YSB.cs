using System;

namespace A
{
   internal sealed class YSB
   {
      /// <summary>
      /// The length of an IZM array as an nuint; null slots are counted too.
      /// </summary>
      internal static nuint I(IZM[] I)
      {
         return (nuint)I.Length;
      }
   }
}
