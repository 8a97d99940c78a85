using A;

namespace A
{
   internal sealed class JTB
   {
      /// <summary>
      /// A static JMB slot shared across the whole program, null by default.
      /// </summary>
      internal static JMB I;
   }
}
