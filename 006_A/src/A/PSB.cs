using System;

namespace A
{
   internal sealed class PSB
   {
      /// <summary>
      /// Null array throws NullReferenceException; Length is never negative, so the cast never
      /// wraps.
      /// </summary>
      internal static nuint I(PPB[] I)
      {
         return (nuint)I.Length;
      }
   }
}
