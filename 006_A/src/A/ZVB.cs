using System;

namespace A
{
   internal sealed class ZVB
   {
      /// <summary>
      /// Throws InvalidCastException when the object is not a CSB.
      /// </summary>
      internal static CSB I(global::System.Object I)
      {
         return (CSB)I;
      }
   }
}
