using A;

namespace ZALRELIN.WindowsPhone.SyncServices
{
    internal class Account : RLH, ZJK
    {
        protected string name;
        protected string accountType;
        protected int index;
        protected SLH kind;
        protected bool enabled;

        public Account()
        {
        }

        public Account(string name, string accountType, SLH kind, bool enabled)
        {
            this.name = name;
            this.accountType = accountType;
            this.kind = kind;
            this.enabled = enabled;
        }

        /// <summary>
        /// Copies the name, type, kind and enabled flag, but not the index (GZ). A null or
        /// non-RLH source changes nothing.
        /// </summary>
        public void TD(object source)
        {
            RLH other = source as RLH;
            if (other != null)
            {
                name = other.GE;
                accountType = other.MH;
                kind = other.NH;
                enabled = other.OH;
            }
        }

        /// <summary>
        /// MemberwiseClone copies every field, the index included. The string fields refer to
        /// the same immutable instances.
        /// </summary>
        public virtual object HF()
        {
            return (Account)MemberwiseClone();
        }

        public string GE
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string MH
        {
            get
            {
                return accountType;
            }
            set
            {
                accountType = value;
            }
        }

        public SLH NH
        {
            get
            {
                return kind;
            }
            set
            {
                kind = value;
            }
        }

        public int GZ
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }

        public bool OH
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }
    }
}
