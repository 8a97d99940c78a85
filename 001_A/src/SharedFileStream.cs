using System.IO;

namespace A
{
    /// <summary>
    /// A FileStream kept here holds its file handle open until it is disposed.
    /// </summary>
    internal sealed class SharedFileStream
    {
        internal static FileStream Value;
    }
}
