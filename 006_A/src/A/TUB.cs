using System;

namespace A
{
   internal sealed class TUB
   {
      /// <summary>
      /// Yields null for a null input and for any non-HIH object.
      /// </summary>
      internal static HIH I(global::System.Object I)
      {
         return I as HIH;
      }
   }
}
