namespace A
{
    using System.IO;

    /// <summary>
    /// These fields have no initializer here, so they hold null until assigned.
    /// </summary>
    internal sealed class SNC
    {
        internal static MemoryStream I;
    }

    /// <summary>
    /// This returns a new zero-filled array and throws for a negative length.
    /// </summary>
    internal sealed class TNC
    {
        internal static byte[] I(int length)
        {
            return new byte[length];
        }
    }

    /// <summary>
    /// This returns the array length as uint, and callers cast it back to int.
    /// </summary>
    internal sealed class UNC
    {
        internal static uint I(byte[] U)
        {
            return (uint)U.Length;
        }
    }

    internal sealed class VNC
    {
        internal static byte[] I;
    }
}
