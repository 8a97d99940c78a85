namespace A
{
   internal sealed class QSB
   {
      /// <summary>
      /// Zero gives an empty array; a negative count throws OverflowException.
      /// </summary>
      internal static CMB[] I(int I)
      {
         return new CMB[I];
      }
   }
}
