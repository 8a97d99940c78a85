namespace A
{
   /// <summary>
   /// Named only by 006_A's helpers (ZVB casts to it); no file shows a member of it.
   /// </summary>
   internal interface CSB
   {
   }
}
