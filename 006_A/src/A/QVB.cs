using System;

namespace A
{
   internal sealed class QVB
   {
      /// <summary>
      /// Same length helper as the others; a null JRB array throws.
      /// </summary>
      internal static nuint I(JRB[] I)
      {
         return (nuint)I.Length;
      }
   }
}
