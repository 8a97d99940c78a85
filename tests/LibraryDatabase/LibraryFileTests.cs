using System;
using System.IO;
using System.Text;
using A;
using Xunit;

namespace Tests.LibraryDatabase
{
    /// <summary>The library file as LibraryDatabase opens it: header, encryption, zlib payload.</summary>
    public class LibraryFileTests
    {
        /// <summary>
        /// A library file made with the part's own block writer: a header block whose data holds the
        /// version at 4 and the encryption limit at 80 (0: all), then the encrypted zlib payload.
        /// </summary>
        private static MemoryStream LibraryFile(params GUG[] sections)
        {
            var payload = new MemoryStream();
            var writer = new ITG(payload, GTG.Z);
            foreach (GUG section in sections)
            {
                PUG.WriteItem(writer, section);
            }
            byte[] compressed = A.LibraryDatabase.Deflate(payload.ToArray());
            byte[] data = new byte[100];
            data[4] = 4;
            Encoding.ASCII.GetBytes("12.1").CopyTo(data, 5);
            var header = new LUG("hdfm", data);
            header.Childs.Add(new MUG(A.LibraryDatabase.EncryptHeader(compressed, compressed.Length)));
            var file = new MemoryStream();
            PUG.WriteItem(new ITG(file, GTG.Z), header);
            file.Position = 0;
            return file;
        }

        [Fact]
        public void OpenInflatesTheFileThenFindsNoSectionItKnows()
        {
            var tracks = new LUG("msdh", new byte[] { 1, 0, 0, 0 });
            Exception error = Assert.ThrowsAny<Exception>(() => A.LibraryDatabase.Open(LibraryFile(tracks)));
            Assert.Equal("file is not a valid iTunes Library", error.Message);
        }

        [Fact]
        public void OpenFailsWhenThePayloadDoesNotInflate()
        {
            // With no section the payload is an empty zlib stream, too short to be encrypted, at the
            // file's end; its header is spoilt.
            byte[] file = LibraryFile().ToArray();
            file[file.Length - A.LibraryDatabase.Deflate(new byte[0]).Length] ^= 0xFF;
            Exception error = Assert.ThrowsAny<Exception>(() => A.LibraryDatabase.Open(new MemoryStream(file)));
            Assert.IsAssignableFrom<ICSharpCode.SharpZipLib.SharpZipBaseException>(error);
        }

        [Fact]
        public void EncryptionRoundTripsWholeBlocksAndKeepsTheTailPlain()
        {
            byte[] data = new byte[100];
            new Random(1).NextBytes(data);
            byte[] encrypted = A.LibraryDatabase.EncryptHeader(data, data.Length);
            Assert.Equal(100, encrypted.Length);
            Assert.NotEqual(data[0], encrypted[0]);
            Assert.Equal(data[96], encrypted[96]);
            Assert.Equal(A.LibraryDatabase.Encrypt(data, 0, 100), new ArraySegment<byte>(encrypted, 0, 96));
            Assert.Equal(data, A.LibraryDatabase.DecryptHeader(encrypted, encrypted.Length));
        }

        [Fact]
        public void PayloadRoundTripsThroughAZlibStream()
        {
            byte[] data = Encoding.ASCII.GetBytes("a payload, a payload, a payload");
            byte[] compressed = A.LibraryDatabase.Deflate(data);
            Assert.Equal(0x78, compressed[0]);
            Assert.Equal(data, A.LibraryDatabase.Inflate(compressed));
        }
    }
}
