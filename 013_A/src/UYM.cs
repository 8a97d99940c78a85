namespace A
{
    using System.IO;
    using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

    /// <summary>
    /// Writes what it is given as a zlib stream. I ends the stream and leaves the output open;
    /// disposing ends it too and closes the output.
    /// </summary>
    public class UYM : DeflaterOutputStream
    {
        public UYM(Stream output) : base(output)
        {
        }

        public void I()
        {
            this.Finish();
        }
    }
}
