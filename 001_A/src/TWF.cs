namespace A
{
    using System;

    /// <summary>
    /// An action with a body (readable ActionAsyncResult): YC is the work, NC completes it, LC reports
    /// progress. RC and UF are its status (success until the work says otherwise) and ErrorMessage its
    /// message. When it completes, ZC hears of it first, then SC, whose base ends the task: its callback
    /// runs and its waiters go on. It is also the context a database completes (PureMP's
    /// IOperationContext): Complete is NC, Status its status. A body that throws completes it as an
    /// error.
    /// </summary>
    internal abstract class TWF : RWF, PureMP.IOperationContext
    {
        private readonly object owner;
        private readonly object sync = new object();
        private AKK status = AKK.Success;
        private bool completed;

        protected TWF(object owner, object state, BKK callback)
            : base(callback, state)
        {
            this.owner = owner;
        }

        /// <summary>The library or item the action works for.</summary>
        public object Owner
        {
            get { return this.owner; }
        }

        public AKK RC
        {
            get { return this.status; }
            set { this.status = value; }
        }

        public new AKK UF
        {
            get { return this.status; }
            set { this.status = value; }
        }

        public string ErrorMessage { get; set; }

        public int ErrorCode { get; set; }

        /// <summary>The action's work.</summary>
        protected abstract void YC();

        internal override void Run()
        {
            try
            {
                this.YC();
            }
            catch (Exception e)
            {
                this.ErrorMessage = e.Message;
                this.status = AKK.Error;
                this.NC();
            }
        }

        /// <summary>Completes the action (once): ZC, then SC, which ends it.</summary>
        protected void NC()
        {
            lock (this.sync)
            {
                if (this.completed)
                {
                    return;
                }
                this.completed = true;
            }
            this.ZC(new CKK(this.status, null, this.AsyncState, this.ErrorMessage, this.ErrorCode));
            this.SC(EventArgs.Empty);
        }

        /// <summary>Hears that the action completes, with its end, before SC.</summary>
        protected virtual void ZC(CKK args)
        {
        }

        /// <summary>Ends the task with the action's status: its callback runs, its waiters go on.</summary>
        protected virtual void SC(EventArgs e)
        {
            base.UF(this.status == AKK.Success);
        }

        void PureMP.IOperationContext.Complete()
        {
            this.NC();
        }

        bool PureMP.IOperationContext.IsCancelled
        {
            get { return this.QB; }
        }

        object PureMP.IOperationContext.UserState
        {
            get { return this.AsyncState; }
        }

        string PureMP.IOperationContext.Message
        {
            get { return this.ErrorMessage; }
            set { this.ErrorMessage = value; }
        }

        AKK PureMP.IOperationContext.Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        void PureMP.IOperationContext.ReportProgress(int value)
        {
            this.LC(value);
        }

        int PureMP.IOperationContext.Progress
        {
            get { return this.QC; }
        }
    }
}
