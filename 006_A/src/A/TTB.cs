using System;

namespace A
{
   internal sealed class TTB
   {
      /// <summary>
      /// Hard cast: a wrong type throws InvalidCastException instead of yielding null.
      /// </summary>
      internal static RMB I(global::System.Object I)
      {
         return (RMB)I;
      }
   }
}
