using System.Threading;

namespace A
{
   internal sealed class PUB
   {
      /// <summary>
      /// Each Set releases one waiting thread, then the event resets automatically.
      /// </summary>
      internal static global::System.Threading.AutoResetEvent I;
   }
}
