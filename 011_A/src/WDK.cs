using ZALRELIN.Device;
namespace A
{
    /// <summary>
    /// Account entry. Fields are protected so derived types can set them directly.
    /// </summary>
    class WDK : RLH
    {
        protected string I;
        protected string Z;
        protected int gx;
        protected SLH gy;
        public WDK()
        {
        }
        /// <summary>
        /// MemberwiseClone is shallow: the copy and the original share the same SLH object in gy.
        /// </summary>
        public virtual object HF()
        {
            WDK copy = WDKCast.From(this.MemberwiseClone());
            return copy;
        }
        public string GE
        {
            get { return I; }
            set { I = value; }
        }
        public string MH
        {
            get { return Z; }
            set { Z = value; }
        }
        public SLH NH
        {
            get { return gy; }
            set { gy = value; }
        }
        public int GZ
        {
            get { return gx; }
        }
        /// <summary>
        /// Always reads true. The setter discards the value.
        /// </summary>
        public bool OH
        {
            get { return true; }
            set
            {
            }
        }
    }
}
