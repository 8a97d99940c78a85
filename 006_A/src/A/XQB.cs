namespace A
{
   /// <summary>
   /// Named only by 006_A's helpers (SUB gives its type handle); no file shows a member of it.
   /// </summary>
   internal interface XQB
   {
   }
}
