using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;

namespace IOSConnection
{
    internal class ResourceDecoder
    {
        /// <summary>
        /// Serialises use of the two shared static buffers below.
        /// </summary>
        private static readonly object syncRoot;

        private static readonly MemoryStream decrypted;

        private static readonly MemoryStream inflated;

        static ResourceDecoder()
        {
            decrypted = new MemoryStream(0);
            inflated = new MemoryStream(0);
            syncRoot = new object();
        }

        private static string GetAssemblyName(Assembly assembly)
        {
            string name = assembly.FullName;
            int index = name.IndexOf(',');
            if (index >= 0)
            {
                name = name.Substring(0, index);
            }
            return name;
        }

        /// <summary>
        /// 15 is the length of "PublicKeyToken=". A token of "null" returns null. On a
        /// little-endian machine the reversal puts the bytes in text order, so "0102030405060708"
        /// gives 01 02 … 08. Any parse error returns null.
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
                // Skips past "PublicKeyToken=" to the start of the hex token.
                index += 15;
                if (fullName[index] == 'n' || fullName[index] == 'N')
                {
                    return null;
                }
                string token = fullName.Substring(index, 16);
                long value = long.Parse(token, NumberStyles.HexNumber);
                byte[] bytes = BitConverter.GetBytes(value);
                Array.Reverse(bytes);
                return bytes;
            }
            catch
            {
            }
            return null;
        }

        internal static byte[] DecodeLocked(Stream input)
        {
            byte[] result;
            // DecodeCore writes into the shared static streams, so concurrent calls must not
            // overlap.
            lock (syncRoot)
            {
                result = DecodeCore(97L, input);
            }
            return result;
        }

        /// <summary>
        /// The seed argument is not passed on; 97 is used. If taking the lock raises
        /// HostProtectionException, decoding is done without it.
        /// </summary>
        internal static byte[] Decode(long seed, Stream input)
        {
            try
            {
                return DecodeLocked(input);
            }
            catch (HostProtectionException)
            {
                return DecodeCore(97L, input);
            }
        }

        /// <summary>
        /// The first byte, bit-inverted, holds the flags: bit 2 means DES-encrypted, bit 8 means
        /// deflated. Three further header bytes are skipped. With neither flag set, the bytes after
        /// the header are returned as they are.
        /// </summary>
        internal static byte[] DecodeCore(long seed, Stream input)
        {
            Stream source = input;
            MemoryStream output = null;
            ushort flags = (ushort)input.ReadByte();
            flags = (ushort)~flags;
            for (int i = 1; i < 4; i++)
            {
                input.ReadByte();
            }

            if ((flags & 2) != 0)
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                byte[] iv = new byte[8];
                // An 8-byte IV then an 8-byte key follow the header.
                input.Read(iv, 0, 8);
                des.IV = iv;
                byte[] key = new byte[8];
                input.Read(key, 0, 8);
                bool keyIsEmpty = true;
                foreach (byte value in key)
                {
                    if (value != 0)
                    {
                        keyIsEmpty = false;
                        break;
                    }
                }
                if (keyIsEmpty)
                {
                    // An all-zero stored key is replaced by the assembly's public key token.
                    // Signing the assembly with another key changes the key used here.
                    key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
                }
                des.Key = key;
                decrypted.Position = 0L;
                ICryptoTransform decryptor = des.CreateDecryptor();
                int inputBlockSize = decryptor.InputBlockSize;
                byte[] outputBlock = new byte[decryptor.OutputBlockSize];
                byte[] inputBlock = new byte[decryptor.InputBlockSize];
                int position = (int)input.Position;
                // Whole blocks are transformed while more than one block remains. The remainder
                // goes through TransformFinalBlock, which also removes the padding.
                while (position + inputBlockSize < input.Length)
                {
                    input.Read(inputBlock, 0, inputBlockSize);
                    int written = decryptor.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
                    decrypted.Write(outputBlock, 0, written);
                    position += inputBlockSize;
                }
                input.Read(inputBlock, 0, (int)(input.Length - position));
                byte[] finalBlock = decryptor.TransformFinalBlock(inputBlock, 0, (int)(input.Length - position));
                decrypted.Write(finalBlock, 0, finalBlock.Length);
                source = decrypted;
                source.Position = 0L;
                output = decrypted;
            }

            if ((flags & 8) != 0)
            {
                try
                {
                    inflated.Position = 0L;
                    DeflateStream deflate = new DeflateStream(source, CompressionMode.Decompress);
                    int bufferSize = 1000;
                    byte[] buffer = new byte[bufferSize];
                    int read;
                    do
                    {
                        read = deflate.Read(buffer, 0, bufferSize);
                        if (read > 0)
                        {
                            inflated.Write(buffer, 0, read);
                        }
                    }
                    while (read >= bufferSize);
                    output = inflated;
                }
                catch (Exception)
                {
                }
            }

            if (output != null)
            {
                return output.ToArray();
            }
            byte[] raw = new byte[(int)(input.Length - input.Position)];
            input.Read(raw, 0, raw.Length);
            return raw;
        }
    }
}
