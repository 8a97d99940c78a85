using System;

namespace A
{
   internal sealed class RVB
   {
      /// <summary>
      /// A hard cast: a mismatched type throws rather than returning null.
      /// </summary>
      internal static KOH I(global::System.Object I)
      {
         return (KOH)I;
      }
   }
}
