namespace A
{
   /// <summary>
   /// Named only by 009_A's helper GXI, which casts to it; no file shows a member of it.
   /// </summary>
   internal interface ASI
   {
   }
}
