namespace A
{
    using Syromex.iTunes;

    /// <summary>
    /// The header fields of a string block: its kind at offset 0 and, for indexed strings, the
    /// index that saving renumbers at offset 4.
    /// </summary>
    public class PTG : NTG
    {
        public PTG(LUG chunk, GTG byteOrder) : base(chunk, byteOrder)
        {
        }

        public HohmKind Kind
        {
            get
            {
                return (HohmKind) HTG.ef(this.chunk.Data, 0, this.byteOrder);
            }
        }

        public int Z
        {
            get
            {
                return HTG.ef(this.chunk.Data, 4, this.byteOrder);
            }
            set
            {
                ITG.I(this.chunk.Data, 4, value, this.byteOrder);
            }
        }
    }
}
