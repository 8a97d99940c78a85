using A;

namespace A
{
   internal sealed class NUB
   {
      /// <summary>
      /// A static MMK slot shared across the whole program, null by default.
      /// </summary>
      internal static MMK I;
   }
}
