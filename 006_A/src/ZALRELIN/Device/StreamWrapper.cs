namespace ZALRELIN.Device
{
    using System.IO;

    /// <summary>
    /// Gives a device read stream the file options asked for that the device stream itself does
    /// not apply.
    /// </summary>
    internal static class StreamWrapper
    {
        /// <summary>Read-ahead buffer for a sequential scan.</summary>
        private const int SequentialBufferSize = 64 * 1024;

        /// <summary>
        /// A sequential scan reads through a read-ahead buffer; under any other options the stream
        /// is returned as it is. Closing the wrapper closes the stream.
        /// </summary>
        public static Stream Create(Stream stream, FileOptions options)
        {
            if ((options & FileOptions.SequentialScan) != 0)
            {
                return new BufferedStream(stream, SequentialBufferSize);
            }
            return stream;
        }
    }
}
