namespace A
{
   /// <summary>
   /// The arguments of the event handler 009_A's helper ZVI casts to; no file shows a member of them.
   /// </summary>
   internal class ERI : System.EventArgs
   {
   }
}
