namespace A
{
    using System;

    /// <summary>
    /// Backup item for a single device path.
    /// </summary>
    internal class QXK : WZD
    {
        private YAL device;

        // Methods
        public QXK(YAL device, string path) : base(new PXK(path), YYD.YJ)
        {
            this.device = device;
        }

        protected override bool LB(WMK parent, CZD context, IntPtr handle, NZD options)
        {
            // Syncs device.NC as a child of parent; ED becomes CK only when that sync succeeds.
            bool flag = parent.KE(this.device.NC.GZ(null, GBL.I));
            if (flag)
            {
                base.ED = ZYD.CK;
            }
            return flag;
        }

        public override DZD BB()
        {
            return DZD.X;
        }

        protected override bool DB(WMK parent, BZD context, NZD options)
        {
            return true;
        }

        protected override bool EB(WMK parent, object state)
        {
            // Always reports false.
            return false;
        }
    }
}
