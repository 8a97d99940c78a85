using System;

namespace A
{
   internal sealed class VUB
   {
      /// <summary>
      /// Null slots still count, because Length counts slots, not values.
      /// </summary>
      internal static nuint I(HRB[] I)
      {
         return (nuint)I.Length;
      }
   }
}
