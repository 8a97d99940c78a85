using System.IO;

namespace A
{
   internal sealed class FTB
   {
      /// <summary>
      /// A shared stream slot, null until assigned; nothing shown disposes it.
      /// </summary>
      internal static global::System.IO.Stream I;
   }
}
