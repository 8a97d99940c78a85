using System;

namespace A
{
   public interface ZLB
   {
      string Name { get; }

      string FullName { get; }

      string Extension { get; }

      /// <summary>
      /// The only settable member: implementers must accept writes to CreationTime.
      /// </summary>
      DateTime CreationTime { get; set; }

      bool I { get; }

      int Z { get; }

      void AB();
   }
}
