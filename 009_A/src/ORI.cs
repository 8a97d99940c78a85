namespace A
{
   /// <summary>
   /// The arguments of 009_A's event delegate PRI, which nothing raises; no file shows a member of them.
   /// </summary>
   public class ORI : System.EventArgs
   {
   }
}
