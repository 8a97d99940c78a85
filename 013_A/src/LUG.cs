namespace A
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// A tagged block: a 4-byte tag, a header size, a total size, the header payload, then child
    /// items. Size is always recomputed from the current contents.
    /// </summary>
    public class LUG : GUG
    {
        public const int Header_Size = 12;
        private string _tag;
        private byte[] _data;
        private long _Position;
        private KUG _Childs;

        public event JUG OnAdd;

        public event JUG OnRemove;

        public LUG()
        {
            this._Childs = new KUG(this);
        }

        public LUG(string tag, byte[] data)
        {
            this._tag = tag;
            this._data = data;
            this._Childs = new KUG(this);
        }

        /// <summary>
        /// The handler is copied to a local so an unsubscribe between the null check and the call
        /// cannot leave a null delegate.
        /// </summary>
        protected virtual void OnAdding(GUG it)
        {
            JUG handler = this.OnAdd;
            if (handler != null)
            {
                handler(this, new IUG(it));
            }
        }

        protected virtual void OnRemoving(GUG it)
        {
            JUG handler = this.OnRemove;
            if (handler != null)
            {
                handler(this, new IUG(it));
            }
        }

        /// <summary>
        /// Called after the tag is read, so num starts at 4 and count is the byte budget measured
        /// from the tag. Example: header size 20 and total 100 give 8 payload bytes and an 80-byte
        /// child span.
        /// </summary>
        public bool Read(BinaryReader r, long count)
        {
            this._Position = r.BaseStream.Position;
            int num = 4;
            uint num2 = r.ReadUInt32();
            num += 4;
            uint num3 = r.ReadUInt32();
            num += 4;
            this._data = r.ReadBytes(GetDataLength(r, num2, num));
            num += this._data.Length;
            // Children get the smaller of what is left of count and the declared total minus the
            // header size.
            this._Childs.Read(r, Math.Min((long) (count - num), (long) (num3 - num2)));
            return true;
        }

        public bool Write(BinaryWriter w)
        {
            OVG.I(w, this.Tag);
            // The header size is rebuilt from the payload, not copied from what was read, so
            // changes to Data stay consistent.
            w.Write(12 + this._data.Length);
            w.Write(this.Size);
            w.Write(this._data);
            this._Childs.Write(w);
            return true;
        }

        public string Tag
        {
            get
            {
                return this._tag;
            }
            internal set
            {
                this._tag = value;
            }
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
        /// Total block size: 12 header bytes, the payload and every child's Size. Write emits it as
        /// the total-size field.
        /// </summary>
        public int Size
        {
            get
            {
                int num = 12 + this._data.Length;
                foreach (GUG child in this._Childs)
                {
                    num += child.Size;
                }
                return num;
            }
        }

        public KUG Childs
        {
            get
            {
                return this._Childs;
            }
        }

        /// <summary>
        /// Rejects a header smaller than the 12 bytes already consumed or one reaching past the end
        /// of the stream. Header size 8 gives -4 and throws.
        /// </summary>
        private static int GetDataLength(BinaryReader r, uint headerSize, int consumed)
        {
            long length = (long) headerSize - consumed;
            long remaining = r.BaseStream.Length - r.BaseStream.Position;
            if ((length < 0L) || (length > remaining) || (length > int.MaxValue))
            {
                throw new SUG("Invalid block header size: " + headerSize);
            }
            return (int) length;
        }

        /// <summary>
        /// Same layout as Read, but the child span becomes placeholders that record position and
        /// length without loading data.
        /// </summary>
        internal bool ReadShallow(BinaryReader r, long count)
        {
            this._Position = r.BaseStream.Position;
            int num = 4;
            uint num2 = r.ReadUInt32();
            num += 4;
            uint num3 = r.ReadUInt32();
            num += 4;
            this._data = r.ReadBytes(GetDataLength(r, num2, num));
            num += this._data.Length;
            this._Childs.ReadShallow(r, Math.Min((long) (count - num), (long) (num3 - num2)));
            return true;
        }

        public class KUG : ICollection, IEnumerable
        {
            private List<GUG> _childs;
            private LUG parent;

            internal KUG(LUG p)
            {
                this.parent = p;
                this._childs = new List<GUG>();
            }

            internal bool Read(BinaryReader r, long size)
            {
                long num = 0L;
                while (num < size)
                {
                    // Each item gets the whole span as its limit, not what is left of it.
                    GUG it = PUG.ReadItem(r, size);
                    // A zero-size item would never advance the count, so it ends the loop.
                    if ((it == null) || (it.Size <= 0))
                    {
                        break;
                    }
                    num += it.Size;
                    this._childs.Add(it);
                }
                return true;
            }

            public bool Write(BinaryWriter w)
            {
                foreach (GUG child in this._childs)
                {
                    PUG.WriteItem(w, child);
                }
                return true;
            }

            public bool Add(GUG it)
            {
                this._childs.Add(it);
                // The event fires after the child is in the list. Clear, RemoveAt and reading
                // raise no events.
                this.parent.OnAdding(it);
                return true;
            }

            public bool Contains(GUG it)
            {
                return this._childs.Contains(it);
            }

            public void Clear()
            {
                this._childs.Clear();
            }

            public bool Remove(GUG it)
            {
                bool flag = this._childs.Remove(it);
                // Raised even when the item was not in the list; the return value tells which.
                this.parent.OnRemoving(it);
                return flag;
            }

            public void RemoveAt(int index)
            {
                this._childs.RemoveAt(index);
            }

            public GUG this[int index]
            {
                get
                {
                    return this._childs[index];
                }
            }

            public void CopyTo(Array array, int index)
            {
                ((ICollection) this._childs).CopyTo(array, index);
            }

            public int Count
            {
                get
                {
                    return this._childs.Count;
                }
            }

            public bool IsSynchronized
            {
                get
                {
                    return ((ICollection) this._childs).IsSynchronized;
                }
            }

            public object SyncRoot
            {
                get
                {
                    return ((ICollection) this._childs).SyncRoot;
                }
            }

            public IEnumerator GetEnumerator()
            {
                return this._childs.GetEnumerator();
            }

            internal bool ReadShallow(BinaryReader r, long size)
            {
                long num = 0L;
                while (num < size)
                {
                    GUG it = PUG.ReadPlaceholder(r, size);
                    if ((it == null) || (it.Size <= 0))
                    {
                        break;
                    }
                    num += it.Size;
                    this._childs.Add(it);
                }
                return true;
            }
        }
    }
}
