namespace A
{
    /// <summary>
    /// The library-info section (type 12), kept as read.
    /// </summary>
    public class CVG
    {
        private LUG content;
        private GTG byteOrder;

        public CVG(LUG content, GTG byteOrder)
        {
            this.content = content;
            this.byteOrder = byteOrder;
        }
    }
}
