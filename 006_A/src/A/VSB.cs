using A;

namespace A
{
   internal sealed class VSB
   {
      /// <summary>
      /// A static JAN slot shared across the whole program, null by default.
      /// </summary>
      internal static JAN I;
   }
}
