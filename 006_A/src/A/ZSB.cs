namespace A
{
   internal sealed class ZSB
   {
      /// <summary>
      /// Either null counts as empty, so two nulls give an empty string, not null.
      /// </summary>
      internal static string I(string I, string Z)
      {
         return I + Z;
      }
   }
}
