using System;
using System.IO;

namespace A
{
   internal sealed class WSB
   {
      /// <summary>
      /// The number of FileInfo entries; it does not touch the file system.
      /// </summary>
      internal static nuint I(FileInfo[] I)
      {
         return (nuint)I.Length;
      }
   }
}
