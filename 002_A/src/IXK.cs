namespace A
{
    /// <summary>
    /// Base for a sync source whose data is the list itself; subclasses supply CP.
    /// </summary>
    internal abstract class IXK<T0> : System.Collections.Generic.List<T0>, QJK
    {
        protected RJK syncState;
        protected int syncVersion;

        // Methods
        internal RLK GZ(BKK callback, object state)
        {
            RLK operation = new RLK(new DLK(Synchronize), null, callback, state);
            return operation;
        }

        /// <summary>
        /// The version goes up on failure as well as success, so SyncVersion counts every finished
        /// attempt.
        /// </summary>
        private bool Synchronize(RLK operation, object state)
        {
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

        public MMK KB(BKK callback, object state)
        {
            this.syncState = RJK.I;
            RLK operation = this.GZ(callback, state);
            bool flag = operation.FB();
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
