namespace A
{
   /// <summary>
   /// Named only by 006_A's helpers (QSB makes an array of them; YUB gives the length of an array
   /// of them); no file shows a member of it.
   /// </summary>
   internal interface CMB
   {
   }
}
