namespace A
{
   /// <summary>
   /// Named only by 009_A's helpers LWI and MWI (arrays of them); no file shows a member of it.
   /// </summary>
   internal interface SKE
   {
   }
}
