using System;
using System.Threading;

namespace IOSConnection
{
    /// <summary>
    /// A task of a connection object (connect, reconnect, power action...), as the host runs it: it
    /// runs the steps it is given (Execute) or waits for them (WaitFor), sleeps while it is not
    /// stopped, and asks the user through its connection object (Prompt). The program drives it as
    /// any task: it reports progress and can be stopped.
    /// </summary>
    internal class DeviceTask : TaskItem
    {
        private ConnectionObjectBase owner;

        protected DeviceTask()
        {
        }

        public DeviceTask(ConnectionObjectBase owner, A.DLK work, A.BKK callback, object state)
            : base(work, callback, state)
        {
            this.owner = owner;
        }

        /// <summary>True once the task was asked to stop.</summary>
        public bool IsCancelled
        {
            get { return this.QB; }
        }

        /// <summary>True while the task runs and was not asked to stop.</summary>
        public bool IsActive
        {
            get { return !this.QB; }
        }

        internal ConnectionObjectBase Owner
        {
            get { return this.owner; }
        }

        /// <summary>Waits the milliseconds given, or less when the task is asked to stop meanwhile.</summary>
        public void Sleep(int milliseconds)
        {
            int end = Environment.TickCount + milliseconds;
            while (!this.IsCancelled && end - Environment.TickCount > 0)
            {
                Thread.Sleep(Math.Min(50, Math.Max(1, end - Environment.TickCount)));
            }
        }

        /// <summary>
        /// Runs the step as this task's sub-task and tells whether it succeeded; a step that takes a
        /// share of the progress (weight, 1 the whole) adds it when it is done.
        /// </summary>
        public bool Execute(TaskItem item, double weight)
        {
            if (item == null)
            {
                return false;
            }
            DeviceTask child = item as DeviceTask;
            if (child != null && child.owner == null)
            {
                child.owner = this.owner;
            }
            bool result = this.KE(item);
            if (weight > 0d)
            {
                this.LC(Math.Min(100, this.QC + (int)(weight * 100d)));
            }
            return result;
        }

        /// <summary>
        /// Starts the step unless it runs already and waits for it, at most timeout milliseconds (-1
        /// without end): true when it ended well meanwhile. A stop asked of this task stops the step.
        /// </summary>
        public bool WaitFor(TaskItem item, int timeout, double weight)
        {
            item.FB();
            int end = Environment.TickCount + timeout;
            while (!this.IsCancelled)
            {
                if (item.FE(50))
                {
                    if (weight > 0d)
                    {
                        this.LC(Math.Min(100, this.QC + (int)(weight * 100d)));
                    }
                    return true;
                }
                if (timeout >= 0 && end - Environment.TickCount <= 0)
                {
                    return false;
                }
            }
            item.AB();
            return false;
        }

        /// <summary>Asks the user through the connection object; true when the prompt reached someone.</summary>
        public bool Prompt(string text, MessageId id)
        {
            return this.owner != null && this.owner.ShowPrompt(text, id);
        }
    }
}
