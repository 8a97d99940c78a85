using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace IOSConnection
{
    internal class StringTable
    {
        internal static readonly byte[] data;

        static StringTable()
        {
            if (data == null)
            {
                string resourceName = "SU9TQ29ubmVjdGlvbiQ=";
                byte[] nameBytes = Convert.FromBase64String(resourceName);
                resourceName = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                // The resource is not shipped: without it data stays null and Get gives the marker.
                if (stream == null)
                {
                    return;
                }
                // The decoder of this table is 005_A's QNC, the same routine.
                data = A.QNC.ReadResource(97L, stream);
            }
        }

        /// <summary>
        /// offset is a byte position in the decoded table, not a string index. A first byte below
        /// 0x80 is the length. 10xxxxxx uses two bytes, so 0x81 0x02 gives 0x0102 = 258. 11xxxxxx
        /// uses four bytes with the top two bits masked.
        /// </summary>
        internal static string Get(int offset)
        {
            if (data == null)
            {
                return "#" + offset;
            }
            int length = 0;
            if ((data[offset] & 128) == 0)
            {
                length = data[offset];
                offset++;
            }
            else if ((data[offset] & 64) == 0)
            {
                length = (data[offset] & ~128) << 8;
                length |= data[offset + 1];
                offset += 2;
            }
            else
            {
                length = (data[offset] & ~192) << 24;
                length |= data[offset + 1] << 16;
                length |= data[offset + 2] << 8;
                length |= data[offset + 3];
                offset += 4;
            }
            if (length < 1)
            {
                return string.Empty;
            }
            // The length counts bytes of UTF-16 text, so 258 bytes give 129 characters. Interning
            // shares repeated lookups.
            string value = Encoding.Unicode.GetString(data, offset, length);
            return string.Intern(value);
        }
    }
}
