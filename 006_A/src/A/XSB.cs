using System;

namespace A
{
   internal sealed class XSB
   {
      /// <summary>
      /// Null arguments count as empty; other objects join through ToString, e.g. 3 and "x" give
      /// "3x".
      /// </summary>
      internal static string I(global::System.Object I, global::System.Object Z)
      {
         return string.Concat(I, Z);
      }
   }
}
