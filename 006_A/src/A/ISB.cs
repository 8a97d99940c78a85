using A;

namespace A
{
   internal sealed class ISB
   {
      /// <summary>
      /// A static UJH slot shared across the whole program, null by default.
      /// </summary>
      internal static UJH I;
   }
}
