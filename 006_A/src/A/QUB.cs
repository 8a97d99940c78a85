using System;

namespace A
{
   internal sealed class QUB
   {
      /// <summary>
      /// Throws InvalidCastException when the object is not an RLK.
      /// </summary>
      internal static RLK I(global::System.Object I)
      {
         return (RLK)I;
      }
   }
}
