namespace A
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// Reads length-prefixed UTF-16 strings from a resource table loaded once by the static
    /// constructor.
    /// </summary>
    internal class EBL
    {
        internal static readonly byte[] data;

        static EBL()
        {
            if (data == null)
            {
                string s = "V2luUGhvbmVCYWNrdXBEZXZpY2Uk";
                byte[] bytes = System.Convert.FromBase64String(s);
                s = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(s);
                // The resource is not shipped: without it data stays null and I gives the marker.
                if (manifestResourceStream == null)
                {
                    return;
                }
                // DBL, the decoder this table was built with, is QNC's routine under another name.
                data = QNC.ReadResource(0x61L, manifestResourceStream);
            }
        }

        /// <summary>
        /// Top bit clear gives a one-byte length of 0 to 127; bits 10 give a 14-bit length over two
        /// bytes; bits 11 give a 30-bit length over four bytes. For example, 0x81 0x02 gives 258.
        /// The length counts bytes, not characters.
        /// </summary>
        internal static string I(int offset)
        {
            if (data == null)
            {
                return "#" + offset;
            }
            int length;
            string str;
            if ((data[offset] & 0x80) == 0)
            {
                length = data[offset];
                offset++;
            }
            else if ((data[offset] & 0x40) == 0)
            {
                length = (data[offset] & -129) << 8;
                length |= data[offset + 1];
                offset += 2;
            }
            else
            {
                length = (data[offset] & -193) << 0x18;
                length |= data[offset + 1] << 0x10;
                length |= data[offset + 2] << 8;
                length |= data[offset + 3];
                offset += 4;
            }
            // A zero length gives an empty string. Every other result is interned, so equal
            // strings share one instance.
            if (length < 1)
            {
                return string.Empty;
            }
            str = Encoding.Unicode.GetString(data, offset, length);
            return string.Intern(str);
        }
    }
}
