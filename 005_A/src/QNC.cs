namespace A
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Reflection;
    using System.Security;
    using System.Security.Cryptography;

    internal class QNC
    {
        private static readonly object syncRoot = new object();
        private static readonly MemoryStream decryptBuffer = SNC.I;
        private static readonly MemoryStream inflateBuffer = SNC.I;

        /// <summary>
        /// This runs after the field initializers, so these fresh empty streams replace whatever
        /// SNC.I held.
        /// </summary>
        static QNC()
        {
            decryptBuffer = new MemoryStream(0);
            inflateBuffer = new MemoryStream(0);
        }

        /// <summary>
        /// Returns the 8-byte public key token from the assembly's full name. Returns VNC.I when
        /// there is no token or it is "null", and null on any parse failure.
        /// </summary>
        private static byte[] GetPublicKeyToken(Assembly assembly)
        {
            try
            {
                string fullName = assembly.FullName;
                int index = fullName.IndexOf("PublicKeyToken=");
                if (index < 0)
                {
                    index = fullName.IndexOf("publickeytoken=");
                }
                if (index < 0)
                {
                    return VNC.I;
                }
                // 15 is the length of "PublicKeyToken=", so index now points at the first hex
                // digit.
                index += 15;
                if ((fullName[index] == 'n') || (fullName[index] == 'N'))
                {
                    return VNC.I;
                }
                string valueSource = fullName.Substring(index, 0x10);
                long num2 = long.Parse(valueSource, NumberStyles.HexNumber);
                // BitConverter yields machine byte order. After the reverse, "0123456789abcdef"
                // becomes 0x01, 0x23 … 0xef on a little-endian machine, matching the text order.
                byte[] buffer = BitConverter.GetBytes(num2);
                Array.Reverse(buffer);
                return buffer;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// The lock is needed because decryptBuffer and inflateBuffer are shared static streams
        /// that Decode rewrites.
        /// </summary>
        internal static byte[] ReadResource(Stream stream)
        {
            lock (syncRoot)
            {
                return Decode(0x61L, stream);
            }
        }

        internal static byte[] ReadResource(long key, Stream stream)
        {
            try
            {
                return ReadResource(stream);
            }
            catch (HostProtectionException)
            {
                // This fallback decodes without the lock when the locked path throws
                // HostProtectionException.
                return Decode(0x61L, stream);
            }
        }

        /// <summary>
        /// The layout is a 4-byte header whose first byte, complemented, holds flags. Bit 2 means
        /// DES-encrypted and bit 8 means deflate-compressed. For example, first byte 0xF5
        /// complements to 0x0A, which sets both flags.
        /// </summary>
        internal static byte[] Decode(long key, Stream input)
        {
            Stream stream = input;
            MemoryStream result = SNC.I;
            ushort flags = (ushort)input.ReadByte();
            flags = (ushort)~flags;
            for (int i = 1; i < 4; i++)
            {
                input.ReadByte();
            }
            if ((flags & 2) != 0)
            {
                DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
                // When the data is encrypted, an 8-byte IV and then an 8-byte key follow the
                // header.
                byte[] rgbIV = TNC.I(8);
                input.Read(rgbIV, 0, 8);
                provider.IV = rgbIV;
                byte[] keyBytes = TNC.I(8);
                input.Read(keyBytes, 0, 8);
                bool emptyKey = true;
                for (int i = 0; i < (int)UNC.I(keyBytes); i++)
                {
                    if (keyBytes[i] != 0)
                    {
                        emptyKey = false;
                        break;
                    }
                }
                // An all-zero stored key is replaced by this assembly's public key token.
                if (emptyKey)
                {
                    keyBytes = GetPublicKeyToken(Assembly.GetExecutingAssembly());
                }
                provider.Key = keyBytes;
                decryptBuffer.Position = 0L;
                ICryptoTransform transform = provider.CreateDecryptor();
                int inputBlockSize = transform.InputBlockSize;
                byte[] outputBuffer = TNC.I(transform.OutputBlockSize);
                byte[] inputBuffer = TNC.I(transform.InputBlockSize);
                int position = (int)input.Position;
                // The strict less-than keeps at least the last block for TransformFinalBlock,
                // which removes padding. The loop only handles full blocks that have more data
                // after them.
                while ((position + inputBlockSize) < input.Length)
                {
                    input.Read(inputBuffer, 0, inputBlockSize);
                    int count = transform.TransformBlock(inputBuffer, 0, inputBlockSize, outputBuffer, 0);
                    decryptBuffer.Write(outputBuffer, 0, count);
                    position += inputBlockSize;
                }
                input.Read(inputBuffer, 0, (int)(input.Length - position));
                byte[] finalBlock = transform.TransformFinalBlock(inputBuffer, 0, (int)(input.Length - position));
                decryptBuffer.Write(finalBlock, 0, (int)UNC.I(finalBlock));
                // Decompression below reads the decrypted bytes when encryption was present,
                // otherwise it reads straight from input.
                stream = decryptBuffer;
                stream.Position = 0L;
                result = decryptBuffer;
            }
            if ((flags & 8) != 0)
            {
                try
                {
                    inflateBuffer.Position = 0L;
                    DeflateStream deflateStream = new DeflateStream(stream, CompressionMode.Decompress);
                    int bufferSize = 0x3e8;
                    byte[] buffer = TNC.I(bufferSize);
                    int read;
                    do
                    {
                        read = deflateStream.Read(buffer, 0, bufferSize);
                        if (read > 0)
                        {
                            inflateBuffer.Write(buffer, 0, read);
                        }
                    }
                    while (read >= bufferSize);
                    result = inflateBuffer;
                }
                catch (Exception)
                {
                }
            }
            if (result != null)
            {
                return result.ToArray();
            }
            // This is reached only when result is still null, in which case the rest of the stream
            // after the header is returned unchanged.
            byte[] array = TNC.I((int)(input.Length - input.Position));
            input.Read(array, 0, (int)UNC.I(array));
            return array;
        }
    }
}
