namespace A
{
   /// <summary>
   /// Named only by 009_A's helpers (CWI keeps one, QXI counts an array of them); no file shows a member of it.
   /// </summary>
   internal interface DIH
   {
   }
}
