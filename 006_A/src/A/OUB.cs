using System.Threading;

namespace A
{
   internal sealed class OUB
   {
      /// <summary>
      /// A shared thread slot; it is null until a thread is stored.
      /// </summary>
      internal static global::System.Threading.Thread I;
   }
}
