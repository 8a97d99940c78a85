namespace ZALRELIN.Device
{
    /// <summary>
    /// Synchronize provider base
    /// </summary>
    internal abstract class SyncProviderBase : ISyncProvider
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

        protected SyncProviderBase()
        {
        }

        internal ActionTask CreateSyncTask(TaskCompletedHandler callback, object owner)
        {
            ActionTask syncTask = new ActionTask(new TaskWorkHandler(this.DoSynchronize), null, callback, owner);
            return syncTask;
        }

        /// <summary>
        /// Synchronize process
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

        /// <summary>
        /// Synchronize in the given task, or right away without one
        /// </summary>
        /// <param name="parentTask"></param>
        /// <returns></returns>
        public bool SynchronizeNow(ActionTask parentTask)
        {
            // No callback and the default owner, since the result is returned directly. The state
            // is not set to Synchronizing here.
            ActionTask syncTask = this.CreateSyncTask(null, TaskOwner.Default);
            if (parentTask != null)
            {
                // Inside a parent task the sync runs as its sub task; otherwise it is run
                // directly.
                return parentTask.RunSubTask(syncTask);
            }
            return syncTask.Run();
        }

        /// <summary>
        /// Synchronize as asynchronous process
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="owner"></param>
        /// <returns></returns>
        public ITaskResult Synchronize(TaskCompletedHandler callback, object owner)
        {
            // Set before the task starts so SyncState reads Synchronizing while it runs.
            this.m_SyncState = SyncStatus.Synchronizing;
            ActionTask syncTask = this.CreateSyncTask(callback, owner);
            syncTask.Start();
            return syncTask;
        }

        /// <summary>
        /// synchronize status
        /// </summary>
        public SyncStatus SyncState
        {
            get { return this.m_SyncState; }
        }

        /// <summary>
        /// synchronize version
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
