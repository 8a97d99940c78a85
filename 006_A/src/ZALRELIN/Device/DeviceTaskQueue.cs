namespace ZALRELIN.Device
{
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// The task queue of a device: one background thread, started when a task comes and ending
    /// when none is left, runs the tasks in order. A task is waited for from the moment it is
    /// queued; a cleared one ends as stopped without running. A task started before is not taken.
    /// </summary>
    internal class DeviceTaskQueue : ITaskQueue
    {
        private readonly object syncRoot = new object();
        private readonly Queue<ITask> tasks = new Queue<ITask>();
        private Thread worker;

        public object SyncRoot
        {
            get { return this.syncRoot; }
        }

        public void Enqueue(ITask task)
        {
            if (!task.Queue())
            {
                return;
            }
            lock (this.tasks)
            {
                this.tasks.Enqueue(task);
                if (this.worker == null)
                {
                    this.worker = new Thread(this.RunTasks);
                    this.worker.IsBackground = true;
                    this.worker.Name = "DeviceTaskQueue";
                    this.worker.Start();
                }
            }
        }

        public void Clear()
        {
            ITask[] cleared;
            lock (this.tasks)
            {
                cleared = this.tasks.ToArray();
                this.tasks.Clear();
            }
            foreach (ITask task in cleared)
            {
                task.Cancel();
            }
        }

        private void RunTasks()
        {
            while (true)
            {
                ITask task;
                lock (this.tasks)
                {
                    if (this.tasks.Count == 0)
                    {
                        this.worker = null;
                        return;
                    }
                    task = this.tasks.Dequeue();
                }
                task.Execute();
            }
        }
    }
}
