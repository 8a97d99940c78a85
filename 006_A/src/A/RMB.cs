namespace A
{
   /// <summary>
   /// Named only by 006_A's helpers (TTB casts to it); no file shows a member of it.
   /// </summary>
   internal interface RMB
   {
   }
}
