namespace A
{
    using System.IO;

    /// <summary>
    /// Placeholder that records where a span starts and how long it is, without reading or skipping
    /// it.
    /// </summary>
    public class NUG : GUG
    {
        private long _Position;
        private long _Length;

        public NUG()
        {
        }

        public bool Read(BinaryReader r, long count)
        {
            this._Position = r.BaseStream.Position;
            long num = r.BaseStream.Length - this._Position;
            this._Length = count;
            if (count > num)
            {
                this._Length = num;
            }
            return true;
        }

        /// <summary>
        /// Writes nothing and reports false, since a placeholder holds no data to emit.
        /// </summary>
        public bool Write(BinaryWriter w)
        {
            return false;
        }

        public long AtPosition
        {
            get
            {
                return this._Position;
            }
        }

        public int Size
        {
            get
            {
                return (int) this._Length;
            }
        }

        public event RUG OnWriting;
    }
}
