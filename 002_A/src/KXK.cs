namespace A
{
    using System;

    /// <summary>
    /// Sync base over a DataItemList; the version comes from the base list's HZ, not a local
    /// counter.
    /// </summary>
    internal abstract class KXK<T0, Z> : ZALRELIN.Device.DataItemList<T0, Z>, QJK where T0 : class, XVD, Z
    {
        protected RJK syncState;

        // Methods
        internal RLK GZ(BKK callback, object state)
        {
            RLK operation = new RLK(new DLK(Synchronize), null, callback, state);
            return operation;
        }

        private bool Synchronize(RLK operation, object state)
        {
            int nRetval = base.GZ();
            bool flag = false;
            try
            {
                flag = this.CP(operation, state);
            }
            catch (Exception)
            {
                this.syncState = RJK.D;
                throw;
            }
            if (flag)
            {
                this.syncState = RJK.B;
            }
            else
            {
                this.syncState = RJK.D;
            }
            return flag;
        }

        public MMK KB(BKK callback, object state)
        {
            this.syncState = RJK.I;
            RLK operation = this.GZ(callback, state);
            operation.FB();
            return operation;
        }

        protected abstract bool CP(RLK operation, object state);

        // Properties
        public RJK SyncState
        {
            get
            {
                return this.syncState;
            }
            set
            {
                this.syncState = value;
            }
        }

        public virtual SJK PB
        {
            get
            {
                return SJK.F;
            }
        }

        /// <summary>
        /// Explicit implementation: SyncVersion is reachable only through QJK and mirrors base.HZ.
        /// </summary>
        int QJK.SyncVersion
        {
            get
            {
                return base.HZ;
            }
        }
    }
}
