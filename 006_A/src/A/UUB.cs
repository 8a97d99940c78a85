using System;

namespace A
{
   internal sealed class UUB
   {
      /// <summary>
      /// Throws InvalidCastException when the object is not an EOB.
      /// </summary>
      internal static EOB I(global::System.Object I)
      {
         return (EOB)I;
      }
   }
}
