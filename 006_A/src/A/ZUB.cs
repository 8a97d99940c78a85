namespace A
{
   internal sealed class ZUB
   {
      /// <summary>
      /// A zero-filled buffer; a negative size throws OverflowException.
      /// </summary>
      internal static byte[] I(int I)
      {
         return new byte[I];
      }
   }
}
