namespace A
{
    /// <summary>
    /// Adds an execute step (BP) to IXK sync and reports every item to an optional handler.
    /// </summary>
    internal abstract class JXK<I> : IXK<I>, TJK, WJK, UJK, QJK
        where I : class
    {

        protected abstract bool BP(RLK operation, object state);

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
            bool flag = this.BP(operation, state);
            // Success maps to I; on failure QB picks Stopped when set, else C.
            AKK result = flag ? AKK.I : (!((TLK)operation).QB ? AKK.C : AKK.Stopped);
            // The handler is taken from state through FBL.I; every item gets the same result and
            // kind F.
            DKK itemHandler = FBL.I(state);
            if (itemHandler != null)
            {
                foreach (I item in this)
                {
                    EKK args = new EKK(state, item, result, ((TLK)operation).QC, ((TLK)operation).CB, FKK.F);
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
                return VJK.C;
            }
        }
    }
}
