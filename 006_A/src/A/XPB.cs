namespace A
{
   /// <summary>
   /// Holds the types VPB and WPB, which the helpers QTB and RTB name; no file shows a member of
   /// them.
   /// </summary>
   internal sealed class XPB
   {
      internal interface VPB
      {
      }

      internal interface WPB
      {
      }
   }
}
