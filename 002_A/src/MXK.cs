namespace A
{
    /// <summary>
    /// Sync base with no storage of its own; subclasses hold their data and implement CP.
    /// </summary>
    internal abstract class MXK : QJK
    {
        protected RJK syncState;
        protected int syncVersion;

        // Methods
        internal RLK GZ(BKK callback, object state)
        {
            RLK operation = new RLK(new DLK(Synchronize), null, callback, state);
            return operation;
        }

        private bool Synchronize(RLK operation, object state)
        {
            // Any outcome counts as a finished attempt, so the version rises on failure too.
            bool flag = this.CP(operation, state);
            if (flag)
            {
                this.syncState = RJK.B;
            }
            else
            {
                this.syncState = RJK.D;
            }
            this.syncVersion++;
            return flag;
        }

        /// <summary>
        /// With a parent, the sync runs as its child through KE; without one it runs directly
        /// through GE. Either way the state passed is GBL.I.
        /// </summary>
        public bool GZ(RLK parent)
        {
            RLK operation = this.GZ(null, GBL.I);
            if (parent != null)
            {
                return parent.KE(operation);
            }
            return operation.GE();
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
        }

        public int SyncVersion
        {
            get
            {
                return this.syncVersion;
            }
        }

        public virtual SJK PB
        {
            get
            {
                return SJK.F;
            }
        }
    }
}
