using System;

namespace A
{
   internal sealed class WTB
   {
      /// <summary>
      /// Throws InvalidCastException when the object is not an IMB.
      /// </summary>
      internal static IMB I(global::System.Object I)
      {
         return (IMB)I;
      }
   }
}
