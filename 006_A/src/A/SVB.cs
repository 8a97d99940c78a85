using System;

namespace A
{
   internal sealed class SVB
   {
      /// <summary>
      /// Throws InvalidCastException when the object is not an SRB.
      /// </summary>
      internal static SRB I(global::System.Object I)
      {
         return (SRB)I;
      }
   }
}
