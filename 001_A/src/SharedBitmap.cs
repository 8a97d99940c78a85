using System.Drawing;

namespace A
{
    /// <summary>
    /// Bitmap is IDisposable, and GDI+ images cannot be used from several threads at once.
    /// </summary>
    internal sealed class SharedBitmap
    {
        internal static Bitmap Value;
    }
}
