using System;

namespace A
{
   internal sealed class TSB
   {
      /// <summary>
      /// Null for objects that do not implement IDisposable, so callers must check before Dispose.
      /// </summary>
      internal static IDisposable I(global::System.Object I)
      {
         return I as IDisposable;
      }
   }
}
