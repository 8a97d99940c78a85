namespace A
{
    /// <summary>
    /// The four-character codes as integers: the first character is the lowest byte, so the two
    /// methods below undo each other. For example, "msdh" is 0x6864736D.
    /// </summary>
    public static partial class OVG
    {
        public static int I(byte[] data, int start)
        {
            return data[start] | data[start + 1] << 8 | data[start + 2] << 16 | data[start + 3] << 24;
        }

        public static byte[] fm(int code)
        {
            return new byte[] { (byte) code, (byte) (code >> 8), (byte) (code >> 16), (byte) (code >> 24) };
        }
    }
}
