namespace A
{
    /// <summary>
    /// What a media library holds in all (LBG.GN): Z items in I bytes. CB is true until the totals are
    /// counted (an empty record asks to be counted).
    /// </summary>
    internal class KYF : CPH
    {
        private readonly int count;
        private readonly long size;
        private readonly bool counted;

        public KYF()
        {
        }

        public KYF(int count, long size)
        {
            this.count = count;
            this.size = size;
            this.counted = true;
        }

        public long I
        {
            get { return this.size; }
        }

        public int Z
        {
            get { return this.count; }
        }

        public bool CB
        {
            get { return !this.counted; }
        }
    }
}
