namespace A
{
    using System;

    /// <summary>
    /// Call history source that owns one SXK list.
    /// </summary>
    internal class RXK : NKH
    {
        private YAL device;
        private SXK callLogs;

        public RXK(YAL device)
        {
            this.device = device;
            this.callLogs = new SXK(this);
        }

        /// <summary>
        /// The operation is returned unstarted.
        /// </summary>
        public MMK AB(BKK callback, object state)
        {
            RLK operation = new RLK(new DLK(Reset), null, callback, state);
            return operation;
        }

        /// <summary>
        /// Reset clears the records, marks the list B and calls its TVD GZ, reporting success
        /// without touching the device.
        /// </summary>
        private bool Reset(RLK operation, object state)
        {
            this.callLogs.ListClear();
            this.callLogs.SyncState = RJK.B;
            ((TVD)this.callLogs).GZ();
            return true;
        }

        public MMK BB(ZMH operationType, BKK callback, object state)
        {
            throw new NotSupportedException();
        }

        public YAL GZ
        {
            get
            {
                return this.device;
            }
        }

        public PKH LE
        {
            get
            {
                return this.callLogs;
            }
        }

        public MMK ME(BKK callback)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Subscriptions are accepted and discarded, so NE is never raised.
        /// </summary>
        public event SKH NE
        {
            add
            {
            }
            remove
            {
            }
        }

        public OKH IB
        {
            get
            {
                return OKH.B;
            }
        }
    }
}
