using System;

namespace A
{
    /// <summary>
    /// Adds execute and reset operations and a BB dispatcher to MXK sync.
    /// </summary>
    internal abstract class NXK : MXK, TJK, WJK, UJK, QJK
    {
        protected abstract bool BP(RLK operation, object state);

        public bool GZ(RLK parent)
        {
            RLK operation = this.GZ(null, null, GBL.I);
            if (parent != null)
            {
                return parent.KE(operation);
            }
            return operation.GE();
        }

        public MMK LB(BKK callback, DKK itemHandler, object state)
        {
            RLK operation = this.GZ(callback, itemHandler, state);
            bool flag = operation.FB();
            return operation;
        }

        public MMK LB(BKK callback, object state)
        {
            return this.LB(callback, null, state);
        }

        internal RLK GZ(BKK callback, DKK itemHandler, object state)
        {
            RLK operation = new RLK(new DLK(Execute), itemHandler, callback, state);
            return operation;
        }

        private bool Execute(RLK operation, object state)
        {
            return this.BP(operation, state);
        }

        /// <summary>
        /// The operation is returned without FB, so the caller has to start it.
        /// </summary>
        public MMK AB(BKK callback, object state)
        {
            RLK operation = new RLK(new DLK(Reset), null, callback, state);
            return operation;
        }

        /// <summary>
        /// Only success moves state to B; a failed reset leaves state and version as they were.
        /// </summary>
        private bool Reset(RLK operation, object state)
        {
            bool flag = this.DS(operation, state);
            if (flag)
            {
                this.syncState = RJK.B;
            }
            return flag;
        }

        /// <summary>
        /// The default reset does nothing and reports success, so AB alone marks the source B.
        /// </summary>
        protected virtual bool DS(RLK operation, object state)
        {
            return true;
        }

        public MMK BB(ZMH operationType, BKK callback, object state)
        {
            switch (operationType)
            {
                case ZMH.I:
                    return new GMK(true, callback, state);

                case ZMH.J:
                    if (this.SyncState == RJK.B)
                    {
                        return new GMK(true, callback, state);
                    }
                    return this.KB(callback, state);

                case ZMH.K:
                    RLK resetOperation = (RLK)this.AB(callback, state);
                    resetOperation.FB();
                    return resetOperation;
            }
            throw new ArgumentOutOfRangeException(EBL.I(1));
        }

        public MMK CB(ZMH operationType, BKK callback, object state)
        {
            // Returns null for every operation type.
            return null;
        }

        public override SJK PB
        {
            get
            {
                return base.PB | SJK.B;
            }
        }

        public virtual VJK OB
        {
            get
            {
                return VJK.B;
            }
        }
    }
}
