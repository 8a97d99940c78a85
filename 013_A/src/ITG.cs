namespace A
{
    using System.IO;

    /// <summary>
    /// Writes numbers in the given byte order: GTG.I is big-endian, GTG.Z little-endian. The static
    /// methods write the same way into a byte array.
    /// </summary>
    public class ITG : BinaryWriter
    {
        private GTG order;

        public ITG(Stream output, GTG order) : base(output)
        {
            this.order = order;
        }

        public override void Write(int value)
        {
            byte[] data = new byte[4];
            I(data, 0, value, this.order);
            this.Write(data);
        }

        internal static void I(byte[] data, int offset, int value, GTG order)
        {
            Write(data, offset, (ulong) value, 4, order);
        }

        internal static void I(byte[] data, int offset, uint value, GTG order)
        {
            Write(data, offset, value, 4, order);
        }

        internal static void I(byte[] data, int offset, short value, GTG order)
        {
            Write(data, offset, (ulong) value, 2, order);
        }

        internal static void I(byte[] data, int offset, ushort value, GTG order)
        {
            Write(data, offset, value, 2, order);
        }

        internal static void I(byte[] data, int offset, ulong value, GTG order)
        {
            Write(data, offset, value, 8, order);
        }

        private static void Write(byte[] data, int offset, ulong value, int count, GTG order)
        {
            for (int k = 0; k < count; k++)
            {
                // k counts from the lowest byte: last in big-endian, first in little-endian.
                int index = (order == GTG.I) ? (offset + count - 1 - k) : (offset + k);
                data[index] = (byte) (value >> (8 * k));
            }
        }
    }
}
