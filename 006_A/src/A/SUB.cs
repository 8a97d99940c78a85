using System;

namespace A
{
   internal sealed class SUB
   {
      /// <summary>
      /// Always returns the handle of XQB, whatever the caller passes or holds.
      /// </summary>
      internal static RuntimeTypeHandle I()
      {
         return typeof(XQB).TypeHandle;
      }
   }
}
