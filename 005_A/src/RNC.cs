namespace A
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;

    internal class RNC
    {
        internal static readonly byte[] data;

        /// <summary>
        /// The static constructor runs before the first call to I, so data is filled before any
        /// lookup.
        /// </summary>
        static RNC()
        {
            if (data == null)
            {
                string s = "Q2xlYW5XaXBlJA==";
                byte[] buffer = Convert.FromBase64String(s);
                s = Encoding.UTF8.GetString(buffer, 0, buffer.Length);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(s);
                // The resource is not shipped: without it data stays null and I gives the marker.
                if (stream == null)
                {
                    return;
                }
                data = QNC.ReadResource(0x61L, stream);
            }
        }

        /// <summary>
        /// Reads a length-prefixed UTF-16 string at a byte offset. A top bit of 0 means a one-byte
        /// length. Prefix 10 then 01 means a two-byte length. Prefix 11 means a four-byte length.
        /// </summary>
        internal static string I(int offset)
        {
            if (data == null)
            {
                return "#" + offset;
            }
            int count = 0;
            if ((data[offset] & 0x80) == 0)
            {
                count = data[offset];
                offset++;
            }
            else if ((data[offset] & 0x40) == 0)
            {
                // The mask clears the marker bit. For example, 0x81 0x02 gives (0x01 << 8) | 0x02
                // = 258 bytes, which is 129 characters.
                count = (data[offset] & -129) << 8;
                count |= data[offset + 1];
                offset += 2;
            }
            else
            {
                // The mask clears both marker bits before the rest of the big-endian length is
                // added.
                count = (data[offset] & -193) << 0x18;
                count |= data[offset + 1] << 0x10;
                count |= data[offset + 2] << 8;
                count |= data[offset + 3];
                offset += 4;
            }
            // A zero length returns the empty string without reading any text bytes.
            if (count < 1)
            {
                return string.Empty;
            }
            string str = Encoding.Unicode.GetString(data, offset, count);
            // Interning means repeated lookups of the same offset share one string instance.
            return string.Intern(str);
        }

        public RNC()
        {
        }
    }
}
