using System;

namespace A
{
   internal sealed class RTB
   {
      /// <summary>
      /// Returns the length as nuint; a null array throws NullReferenceException.
      /// </summary>
      internal static nuint I(XPB.WPB[] I)
      {
         return (nuint)I.Length;
      }
   }
}
