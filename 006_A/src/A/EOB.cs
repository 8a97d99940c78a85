namespace A
{
   /// <summary>
   /// Named only by 006_A's helpers (UUB casts to it); no file shows a member of it.
   /// </summary>
   internal interface EOB
   {
   }
}
