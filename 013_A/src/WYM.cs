namespace A
{
    using System.IO;
    using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

    /// <summary>
    /// Reads a zlib stream (header, deflate data, Adler-32) as its inflated bytes.
    /// </summary>
    public class WYM : InflaterInputStream
    {
        public WYM(Stream input) : base(input)
        {
        }
    }
}
