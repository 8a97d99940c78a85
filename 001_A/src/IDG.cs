namespace A
{
    using System.Collections.Concurrent;
    using System.Threading;

    /// <summary>
    /// An action queue (readable BeginInvoke): BB takes an action, whose waiters wait from then on,
    /// and its own thread runs the actions one after the other.
    /// </summary>
    internal sealed class IDG
    {
        private readonly BlockingCollection<RWF> actions = new BlockingCollection<RWF>();
        private readonly string name;
        private Thread worker;

        public IDG(string name)
        {
            this.name = name;
        }

        public void BB(RWF action)
        {
            if (!((ZALRELIN.Device.ITask)action).Queue())
            {
                return;
            }
            lock (this.actions)
            {
                if (this.worker == null)
                {
                    this.worker = new Thread(this.Work);
                    this.worker.IsBackground = true;
                    this.worker.Name = this.name;
                    this.worker.Start();
                }
            }
            this.actions.Add(action);
        }

        private void Work()
        {
            foreach (RWF action in this.actions.GetConsumingEnumerable())
            {
                if (action.QB)
                {
                    ((ZALRELIN.Device.ITask)action).Cancel();
                    continue;
                }
                action.Run();
            }
        }
    }
}
