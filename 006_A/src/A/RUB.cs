using System;

namespace A
{
   internal sealed class RUB
   {
      /// <summary>
      /// A null object passes through as a null EventHandler; other delegate types throw
      /// InvalidCastException.
      /// </summary>
      internal static EventHandler I(global::System.Object I)
      {
         return (EventHandler)I;
      }
   }
}
