using System;

namespace A
{
   internal sealed class SSB
   {
      /// <summary>
      /// Throws InvalidCastException when the object is not an IZM.
      /// </summary>
      internal static IZM I(global::System.Object I)
      {
         return (IZM)I;
      }
   }
}
