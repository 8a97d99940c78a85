namespace A
{
   /// <summary>
   /// Named only by 009_A's helpers FWI and GWI, which cast to it; no file shows a member of it.
   /// </summary>
   internal interface CRI
   {
   }
}
