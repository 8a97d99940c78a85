using System;

namespace A
{
   internal sealed class YVB
   {
      /// <summary>
      /// The length of an MRB array as an nuint; a null array throws.
      /// </summary>
      internal static nuint I(MRB[] I)
      {
         return (nuint)I.Length;
      }
   }
}
