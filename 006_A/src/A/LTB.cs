using System;

namespace A
{
   internal sealed class LTB
   {
      /// <summary>
      /// Holds any object; readers must cast it, as the cast helpers here do.
      /// </summary>
      internal static global::System.Object I;
   }
}
