using System;

namespace A
{
   internal sealed class VTB
   {
      /// <summary>
      /// The count of ZPB elements as an nuint; a null array throws.
      /// </summary>
      internal static nuint I(ZPB[] I)
      {
         return (nuint)I.Length;
      }
   }
}
