namespace A
{
    using System.IO;

    /// <summary>
    /// Reads numbers in the given byte order: GTG.I is big-endian, GTG.Z little-endian. The static
    /// methods read the same way from a byte array.
    /// </summary>
    public class HTG : BinaryReader
    {
        private GTG order;

        public HTG(Stream input, GTG order) : base(input)
        {
            this.order = order;
        }

        public override int ReadInt32()
        {
            return ef(this.ReadExactly(4), 0, this.order);
        }

        public override uint ReadUInt32()
        {
            return ej(this.ReadExactly(4), 0, this.order);
        }

        private byte[] ReadExactly(int count)
        {
            byte[] data = this.ReadBytes(count);
            if (data.Length < count)
            {
                throw new EndOfStreamException();
            }
            return data;
        }

        internal static short ee(byte[] data, int offset, GTG order)
        {
            return (short) Read(data, offset, 2, order);
        }

        internal static int ef(byte[] data, int offset, GTG order)
        {
            return (int) Read(data, offset, 4, order);
        }

        internal static ushort ei(byte[] data, int offset, GTG order)
        {
            return (ushort) Read(data, offset, 2, order);
        }

        internal static uint ej(byte[] data, int offset, GTG order)
        {
            return (uint) Read(data, offset, 4, order);
        }

        internal static ulong ek(byte[] data, int offset, GTG order)
        {
            return Read(data, offset, 8, order);
        }

        private static ulong Read(byte[] data, int offset, int count, GTG order)
        {
            ulong value = 0UL;
            for (int k = 0; k < count; k++)
            {
                // Big-endian takes the bytes first to last, little-endian last to first.
                int index = (order == GTG.I) ? (offset + k) : (offset + count - 1 - k);
                value = (value << 8) | data[index];
            }
            return value;
        }
    }
}
