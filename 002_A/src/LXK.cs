using System.Collections.Generic;

namespace A
{
    /// <summary>
    /// Like JXK but over KXK; each item's BU picks the kind reported to the handler.
    /// </summary>
    internal abstract class LXK<I, Z> : KXK<I, Z>, TJK, WJK, UJK, QJK
        where I : class, XVD, Z
    {

        protected abstract bool BP(RLK operation, object state);

        public void GZ()
        {
            // The list is emptied and marked F before base.GZ runs.
            base.ListClear();
            this.syncState = RJK.F;
            base.GZ();
        }

        public MMK LB(BKK callback, DKK itemHandler, object state)
        {
            RLK operation = this.GZ(callback, itemHandler, state);
            operation.FB();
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
            bool flag = this.BP(operation, state);
            // Success maps to I; on failure QB picks Stopped when set, else C.
            AKK result = flag ? AKK.I : (!((TLK)operation).QB ? AKK.C : AKK.Stopped);
            DKK itemHandler = FBL.I(state);
            if (itemHandler != null)
            {
                foreach (Z entry in (IEnumerable<Z>)this)
                {
                    I item = (I)entry;
                    FKK kind;
                    // YVD I, J and K map to FKK I, J and K; any other value reports F.
                    switch (item.BU)
                    {
                        case YVD.I:
                            kind = FKK.I;
                            break;

                        case YVD.J:
                            kind = FKK.J;
                            break;

                        case YVD.K:
                            kind = FKK.K;
                            break;

                        default:
                            kind = FKK.F;
                            break;
                    }
                    EKK args = new EKK(state, item, result, ((TLK)operation).QC, ((TLK)operation).CB, kind);
                    itemHandler.Invoke(operation, args);
                }
            }
            return flag;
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
