namespace A
{
    using System.Collections;
    using System.Text;
    using Syromex.iTunes;

    /// <summary>
    /// The string blocks (hohm) among a record's children, looked up by kind. Each call reads the
    /// children afresh, so changes made through the record's block are seen at once.
    /// </summary>
    public class MTG : IEnumerable
    {
        private LUG block;
        private GTG byteOrder;

        public MTG(LUG block, GTG byteOrder)
        {
            this.block = block;
            this.byteOrder = byteOrder;
        }

        public NTG BB(HohmKind kind)
        {
            foreach (PTG hohm in this)
            {
                if (hohm.Kind == kind)
                {
                    return hohm;
                }
            }
            return null;
        }

        public bool BB(HohmKind kind, out string value)
        {
            NTG hohm = this.BB(kind);
            value = (hohm == null) ? null : hohm.Z();
            return hohm != null;
        }

        public string en(HohmKind kind)
        {
            string value;
            this.BB(kind, out value);
            return value;
        }

        public bool eo(HohmKind kind)
        {
            return this.BB(kind) != null;
        }

        public byte[] ep(HohmKind kind)
        {
            NTG hohm = this.BB(kind);
            return (hohm == null) ? null : hohm.Data;
        }

        public void CB(HohmKind kind, string value)
        {
            this.CB(kind, (value == null) ? null : Encoding.UTF8.GetBytes(value));
        }

        /// <summary>
        /// A null value removes the block of that kind; any other value replaces its content,
        /// adding the block when the record has none.
        /// </summary>
        public void CB(HohmKind kind, byte[] value)
        {
            NTG hohm = this.BB(kind);
            if (value == null)
            {
                if (hohm != null)
                {
                    this.block.Childs.Remove(hohm.Block);
                }
                return;
            }
            if (hohm == null)
            {
                byte[] header = UVG.I(8);
                ITG.I(header, 0, (int) kind, this.byteOrder);
                LUG chunk = new LUG(SVG.I(92), header);
                this.block.Childs.Add(chunk);
                hohm = new PTG(chunk, this.byteOrder);
            }
            hohm.Data = value;
        }

        public IEnumerator GetEnumerator()
        {
            ArrayList hohms = new ArrayList();
            foreach (GUG child in this.block.Childs)
            {
                LUG chunk = XVG.I(child);
                if ((chunk != null) && (chunk.Tag == SVG.I(92)))
                {
                    hohms.Add(new PTG(chunk, this.byteOrder));
                }
            }
            return hohms.GetEnumerator();
        }
    }
}
