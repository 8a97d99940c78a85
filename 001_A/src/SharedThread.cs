using System.Threading;

namespace A
{
    /// <summary>
    /// Keeping a Thread here neither keeps it running nor stops it.
    /// </summary>
    internal sealed class SharedThread
    {
        internal static Thread Value;
    }
}
