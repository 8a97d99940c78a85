namespace A
{
   /// <summary>
   /// Named only by 006_A's helpers (WTB casts to it); no file shows a member of it.
   /// </summary>
   internal interface IMB
   {
   }
}
