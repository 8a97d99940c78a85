namespace A
{
   /// <summary>
   /// Named only by 009_A's helper HWI, which counts an array of them; no file shows a member of it.
   /// </summary>
   internal interface IIG
   {
   }
}
