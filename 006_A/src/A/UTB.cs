using A;

namespace A
{
   internal sealed class UTB
   {
      /// <summary>
      /// A static QKH slot shared across the whole program, null by default.
      /// </summary>
      internal static QKH I;
   }
}
