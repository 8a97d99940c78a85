namespace ZALRELIN.Device
{
    using System.Collections.Generic;

    /// <summary>
    /// Synchronized item list
    /// </summary>
    /// <typeparam name="T0"></typeparam>
    internal abstract class SyncItemList<T0> : List<T0>, ISyncProvider
    {
        protected SyncStatus m_SyncState;
        protected int m_SyncVersion;

        /// <summary>
        /// Synchronize implement method
        /// </summary>
        /// <param name="task"></param>
        /// <param name="argument"></param>
        /// <returns></returns>
        protected abstract bool OnSynchronize(ActionTask task, object argument);

        protected SyncItemList()
        {
        }

        /// <summary>
        /// A task created here leaves the state as it is; only Synchronize sets Synchronizing.
        /// </summary>
        internal ActionTask CreateSyncTask(TaskCompletedHandler callback, object owner)
        {
            ActionTask syncTask = new ActionTask(new TaskWorkHandler(this.DoSynchronize), null, callback, owner);
            return syncTask;
        }

        /// <summary>
        /// State synchronize process
        /// </summary>
        private bool DoSynchronize(ActionTask task, object argument)
        {
            bool result = this.OnSynchronize(task, argument);
            if (result) this.m_SyncState = SyncStatus.Completed;
            else this.m_SyncState = SyncStatus.Failed;

            // The version rises after every run, successful or not, so it counts finished runs.
            this.m_SyncVersion++;
            return result;
        }

        public ITaskResult Synchronize(TaskCompletedHandler callback, object owner)
        {
            // Set before the task starts so SyncState reads Synchronizing while it runs.
            this.m_SyncState = SyncStatus.Synchronizing;
            ActionTask syncTask = this.CreateSyncTask(callback, owner);
            syncTask.Start();
            return syncTask;
        }

        /// <summary>
        /// sync state
        /// </summary>
        public SyncStatus SyncState
        {
            get { return this.m_SyncState; }
        }

        /// <summary>
        /// sync version
        /// </summary>
        public int SyncVersion
        {
            get { return this.m_SyncVersion; }
        }

        /// <summary>
        /// synchronize features
        /// </summary>
        public virtual SyncFeature Feature
        {
            get { return SyncFeature.Pull; }
        }
    }
}
