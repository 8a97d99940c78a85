namespace A
{
   internal sealed class RSB
   {
      /// <summary>
      /// Elements start as default values; a negative size throws OverflowException.
      /// </summary>
      internal static BMB[] I(int I)
      {
         return new BMB[I];
      }
   }
}
