using System.IO;

namespace A
{
    /// <summary>
    /// MemoryStream Position is shared too, so interleaved reads and writes move the same cursor.
    /// </summary>
    internal sealed class SharedMemoryStream
    {
        internal static MemoryStream Value;
    }
}
