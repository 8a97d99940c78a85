using System;

namespace A
{
   internal sealed class PTB
   {
      /// <summary>
      /// Returns null instead of throwing when the object is not an IKH.
      /// </summary>
      internal static IKH I(global::System.Object I)
      {
         return I as IKH;
      }
   }
}
