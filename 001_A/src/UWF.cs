namespace A
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Actions run one after the other as one (readable CompositeAsyncAction): UF adds one. UC is
    /// raised before the first runs and TC once the last has run (a database commits between the two,
    /// and its commit completes the actions); the batch ends when all of them have ended, and it
    /// succeeds when all of them did. A stop asked of it leaves the actions not yet run.
    /// </summary>
    internal class UWF : RWF
    {
        private readonly List<RWF> actions = new List<RWF>();

        public UWF(BKK callback, object state)
            : base(callback, state)
        {
        }

        public event EventHandler UC;

        public event EventHandler TC;

        public void UF(RWF action)
        {
            this.actions.Add(action);
        }

        internal override void Run()
        {
            List<RWF> run = new List<RWF>();
            EventHandler starting = this.UC;
            if (starting != null)
            {
                starting(this, EventArgs.Empty);
            }
            try
            {
                foreach (RWF action in this.actions)
                {
                    if (this.QB)
                    {
                        break;
                    }
                    ((ZALRELIN.Device.ITask)action).Queue();
                    run.Add(action);
                    action.Run();
                }
            }
            finally
            {
                EventHandler completed = this.TC;
                if (completed != null)
                {
                    completed(this, EventArgs.Empty);
                }
            }
            bool succeeded = run.Count == this.actions.Count;
            foreach (RWF action in run)
            {
                succeeded &= action.FE();
            }
            base.UF(succeeded);
        }
    }
}
