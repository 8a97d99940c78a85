namespace A
{
   /// <summary>
   /// Named only by 009_A's helper OWI, which keeps one; no file shows a member of it.
   /// </summary>
   internal interface DOE
   {
   }
}
