/*
 * An immutable capacity record for one storage area, handed out through FPH.
 */
namespace A {
    internal class CDG : FPH
    {
        private long total;
        private long used;
        private long free;
        private string name;
        private CJH kind;
        private GPH type;

        /// <summary>
        /// free is stored as given, not computed. The caller must keep it equal to total minus
        /// used, as RefreshTask does.
        /// </summary>
        public CDG(long total, long used, long free, string name, CJH kind, GPH type)
        {
            this.total = total;
            this.used = used;
            this.free = free;
            this.name = name;
            this.kind = kind;
            this.type = type;
        }

        public long I
        {
            get
            {
                return this.total;
            }
        }

        public long Z
        {
            get
            {
                return this.used;
            }
        }

        public long AB
        {
            get
            {
                return this.free;
            }
        }

        public CJH BB
        {
            get
            {
                return this.kind;
            }
        }

        public string CB
        {
            get
            {
                return this.name;
            }
        }

        public GPH DB
        {
            get
            {
                return this.type;
            }
        }
    }
}
