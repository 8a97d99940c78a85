namespace A
{
   /// <summary>
   /// Named only by 006_A's helpers (PSB gives the length of an array of them); no file shows a
   /// member of it.
   /// </summary>
   internal interface PPB
   {
   }
}
