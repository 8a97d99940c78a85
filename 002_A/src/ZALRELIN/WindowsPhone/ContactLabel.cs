using A;

namespace ZALRELIN.WindowsPhone.SyncServices
{
    internal class ContactLabel : YKH
    {
        private int id;
        private string key;
        private string displayName;
        private ALH category;
        private ZKH origin;

        public ContactLabel(int id, string key, string displayName, ALH category, ZKH origin)
        {
            this.id = id;
            this.key = key;
            this.displayName = displayName;
            this.category = category;
            this.origin = origin;
        }

        /// <summary>
        /// Returns the display name, not the key.
        /// </summary>
        public override string ToString()
        {
            return displayName;
        }

        public int WC
        {
            get
            {
                return id;
            }
        }

        public string GE
        {
            get
            {
                return displayName;
            }
        }

        public string SH
        {
            get
            {
                return key;
            }
        }

        public ALH TH
        {
            get
            {
                return category;
            }
        }

        public ZKH NH
        {
            get
            {
                return origin;
            }
        }
    }
}
