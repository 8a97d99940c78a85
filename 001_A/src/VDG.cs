/*
 * Turns a packed byte stream into plain bytes. A four-byte header comes first, and its first byte,
 * bit-inverted, holds flags that select DES decryption, deflate decompression, both or neither.
 * I(Stream) runs Z under a lock, because Z writes into two static MemoryStream buffers that every
 * call shares. I(long, Stream) wraps that path and calls Z directly when a HostProtectionException
 * is thrown. When the DES key stored in the stream is all zero bytes, the executing assembly's
 * public key token is used as the key instead.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Threading;

namespace A
{
	internal class VDG
	{
		/// <summary>
		/// Lock taken by I(Stream) so that only one caller at a time writes into the two shared
		/// buffers below.
		/// </summary>
		private static readonly object syncRoot;
        /// <summary>
        /// Reused output of the DES stage. Z rewinds it to 0 before each use, and when inflation
        /// follows it becomes that stage's input.
        /// </summary>
        private static readonly MemoryStream decryptBuffer;
        private static readonly MemoryStream inflateBuffer;
        #region Methods

        static VDG()
        {
            decryptBuffer = new MemoryStream(0);
            inflateBuffer = new MemoryStream(0);
            syncRoot = new object();
        }
        #endregion

        /// <summary>
        /// Reads the public key token from the assembly's display name and returns it as 8 bytes.
        /// Returns null when the name has no token, when the token is null, or when parsing throws,
        /// because every exception is swallowed.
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
                    return null;
                }

                // Skips the 15 characters of the marker, leaving index on the first token
                // character.
                index += 15;
                // A name containing PublicKeyToken=null has no token, so no key bytes are
                // returned.
                if (fullName[index] == 'n' || fullName[index] == 'N')
                {
                    return null;
                }

                // The token is 16 hex digits, which is 8 bytes.
                string tokenText = fullName.Substring(index, 16);
                long token = long.Parse(tokenText, System.Globalization.NumberStyles.HexNumber);
                byte[] tokenBytes = BitConverter.GetBytes(token);
                // On little-endian machines GetBytes gives the low byte first, and reversing
                // restores the digit order: text 0123456789abcdef becomes bytes 01 23 45 67 89 ab
                // cd ef.
                Array.Reverse(tokenBytes);

                return tokenBytes;
            }
            catch
            {
            }

            return null;
        }

        internal static byte[] I(Stream stream)
        {
            byte[] result;
            object lockObject;
            Monitor.Enter(lockObject = syncRoot);
            try
            {
                result = Z(97L, stream);
            }
            finally
            {
                Monitor.Exit(lockObject);
            }

            return result;
        }

        internal static byte[] I(long id, Stream stream)
        {
            try
            {
                return VDG.I(stream);
            }
            catch (HostProtectionException)
            {
                return VDG.Z(97L, stream);
            }
        }

        /// <summary>
        /// Layout: byte 0 holds the inverted flags and bytes 1 to 3 are skipped. When bit 2 is set,
        /// an 8-byte IV, an 8-byte key and DES ciphertext up to the stream end follow. Bit 8
        /// inflates either the decrypted bytes or the raw rest of the stream. With neither bit set,
        /// the remaining bytes are returned as read.
        /// </summary>
        internal static byte[] Z(long id, Stream stream)
        {
            Stream source = stream;
            MemoryStream result = null;

            ushort flags = (ushort)stream.ReadByte();
            // Example: a stored 0xF5 becomes 0xFF0A, so bits 2 and 8 are both set and the data is
            // decrypted and then inflated.
            flags = (ushort)~flags;

            for (int index = 1; index < 4; index++)
            {
                stream.ReadByte();
            }

            if ((flags & 2) != 0) 
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                byte[] iv = new byte[8];
                stream.Read(iv, 0, 8);
                des.IV = iv;

                byte[] key = new byte[8];
                stream.Read(key, 0, 8);

                bool emptyKey = true;
                foreach (byte value in key)
                {
                    if (value != 0)
                    {
                        emptyKey = false;
                        break;
                    }
                }
                
                // A stored all-zero key means the assembly's public key token is the key. If that
                // lookup returns null, assigning des.Key throws.
                if (emptyKey)
                {
                    key = VDG.GetPublicKeyToken(Assembly.GetExecutingAssembly());
                }

                des.Key = key;

                decryptBuffer.Position = 0;
                ICryptoTransform decryptor = des.CreateDecryptor();
                int blockSize = decryptor.InputBlockSize;
                byte[] outputBlock = new byte[decryptor.OutputBlockSize];
                byte[] inputBlock = new byte[decryptor.InputBlockSize];
                // Every full block except the one that reaches the end is transformed here, so
                // TransformFinalBlock still sees the last block and can strip the padding.
                // Example: position 20 and length 36 give one block in the loop (20+8<36); at 28
                // the loop stops and the final 8 bytes go to TransformFinalBlock.
                int position = (int)stream.Position;
                while (position + blockSize < stream.Length)
                {
                    stream.Read(inputBlock, 0, blockSize);
                    int written = decryptor.TransformBlock(inputBlock, 0, blockSize, outputBlock, 0);
                    decryptBuffer.Write(outputBlock, 0, written);
                    position += blockSize;
                }

                stream.Read(inputBlock, 0, (int)(stream.Length - position));
                byte[] finalBlock = decryptor.TransformFinalBlock(inputBlock, 0, (int)(stream.Length - position));
                decryptBuffer.Write(finalBlock, 0, finalBlock.Length);
                // From here on, the inflate stage reads the decrypted bytes instead of the
                // original stream.
                source = decryptBuffer;
                source.Position = 0;
                result = decryptBuffer;
            }

            if ((flags & 8) != 0)
            {
                // Any exception while inflating is swallowed, and result keeps its earlier value:
                // the decrypted buffer, or null so that raw bytes are returned.
                try
                {
                    inflateBuffer.Position = 0;
                    DeflateStream deflate = new DeflateStream(source, CompressionMode.Decompress);
                    int bufferSize = 1000;
                    byte[] buffer = new byte[bufferSize];
                    int read;
                    // The loop ends on the first read that returns fewer than 1000 bytes.
                    do
                    {
                        read = deflate.Read(buffer, 0, bufferSize);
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

            // Neither stage produced output, so the bytes after the current position are returned.
            // checked throws OverflowException when more than int.MaxValue bytes remain.
            byte[] rest = new byte[checked((int)unchecked(stream.Length - stream.Position))];
            stream.Read(rest, 0, rest.Length);

            return rest;
        }
    }
}
