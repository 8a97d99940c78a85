using System.IO;

namespace A
{
   internal sealed class BWB
   {
      /// <summary>
      /// A single shared stream, with no locking on this field.
      /// </summary>
      internal static global::System.IO.MemoryStream I;
   }
}
