using System;

namespace A
{
   internal sealed class QTB
   {
      /// <summary>
      /// Widening a non-negative int Length to nuint keeps the value unchanged.
      /// </summary>
      internal static nuint I(XPB.VPB[] I)
      {
         return (nuint)I.Length;
      }
   }
}
