namespace A
{
    using System.IO;

    /// <summary>
    /// Raw bytes for data that is not a recognised tagged block.
    /// </summary>
    public class MUG : GUG
    {
        private byte[] _data;
        private long _Position;

        public MUG()
        {
        }

        public MUG(byte[] data)
        {
            this._data = data;
        }

        public byte[] Data
        {
            get
            {
                return this._data;
            }
            set
            {
                this._data = value;
            }
        }

        public long AtPosition
        {
            get
            {
                return this._Position;
            }
        }

        /// <summary>
        /// Zero when there is no data, which also ends a parent's child-reading loop.
        /// </summary>
        public int Size
        {
            get
            {
                if (this._data != null)
                {
                    return this._data.Length;
                }
                return 0;
            }
        }

        public event RUG OnWriting;

        /// <summary>
        /// An attached handler replaces the default write and must put the payload on HohmData
        /// itself.
        /// </summary>
        protected virtual void OnHohmWriting(QUG eventArgs)
        {
            RUG handler = this.OnWriting;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
            else if (this._data != null)
            {
                eventArgs.HohmData.Write(this._data);
            }
        }

        /// <summary>
        /// Reads count bytes, clamped to what remains in the stream.
        /// </summary>
        public bool Read(BinaryReader r, long count)
        {
            this._Position = r.BaseStream.Position;
            long num = r.BaseStream.Length - this._Position;
            if (count > num)
            {
                count = num;
            }
            this._data = r.ReadBytes((int) count);
            return true;
        }

        public bool Write(BinaryWriter w)
        {
            this.OnHohmWriting(new QUG(w));
            return true;
        }
    }
}
