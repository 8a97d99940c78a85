namespace A
{
    using System.Text;

    /// <summary>
    /// One string block (hohm) of a record: its header holds the kind, and its first child holds
    /// the value, raw bytes or UTF-8 text.
    /// </summary>
    public class NTG : JTG
    {
        protected LUG chunk;
        protected GTG byteOrder;

        public NTG(GUG chunk, GTG byteOrder)
        {
            this.byteOrder = byteOrder;
            this.chunk = LibraryDatabase.GetContent(chunk, SVG.I(92));
        }

        public GUG Block
        {
            get
            {
                return this.chunk;
            }
        }

        /// <summary>
        /// Null when the first child is not raw bytes, for example once a playlist has swapped in
        /// its parsed subscription. Setting it replaces the children with one raw child.
        /// </summary>
        public byte[] Data
        {
            get
            {
                MUG value = (this.chunk.Childs.Count > 0) ? QXG.I(this.chunk.Childs[0]) : null;
                return (value == null) ? null : value.Data;
            }
            set
            {
                this.chunk.Childs.Clear();
                this.chunk.Childs.Add(new MUG(value));
            }
        }

        public string Z()
        {
            byte[] data = this.Data;
            return (data == null) ? null : Encoding.UTF8.GetString(data);
        }
    }
}
