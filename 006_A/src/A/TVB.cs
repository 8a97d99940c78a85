using System;

namespace A
{
   internal sealed class TVB
   {
      /// <summary>
      /// Throws InvalidCastException when the object is not an RRB.
      /// </summary>
      internal static RRB I(global::System.Object I)
      {
         return (RRB)I;
      }
   }
}
