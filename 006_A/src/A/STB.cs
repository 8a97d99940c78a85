using System;

namespace A
{
   internal sealed class STB
   {
      /// <summary>
      /// Throws InvalidCastException on a mismatch; use an as-cast where a mismatch is expected.
      /// </summary>
      internal static PMB I(global::System.Object I)
      {
         return (PMB)I;
      }
   }
}
