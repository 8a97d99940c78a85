namespace A
{
   internal sealed class CWB
   {
      /// <summary>
      /// A shared buffer slot: every caller sees the same array reference.
      /// </summary>
      internal static byte[] I;
   }
}
