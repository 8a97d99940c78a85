namespace ZALRELIN.Device
{
    using System;

    /// <summary>
    /// Device DataItemList
    /// </summary>
    /// <typeparam name="T0"></typeparam>
    /// <typeparam name="Z"></typeparam>
    internal abstract class DeviceDataItemList<T0, Z> : DataItemList<T0, Z>, ISyncProvider
        where T0 : class, IDataItem, Z
    {
        protected SyncStatus m_SyncState;

        /// <summary>
        /// Synchronize implement method
        /// </summary>
        /// <param name="task"></param>
        /// <param name="argument"></param>
        protected abstract bool OnSynchronize(ActionTask task, object argument);

        protected DeviceDataItemList()
        {
        }

        internal ActionTask CreateSyncTask(TaskCompletedHandler callback, object owner)
        {
            ActionTask task = new ActionTask(new TaskWorkHandler(this.DoSynchronize), null, callback, owner);
            return task;
        }

        /// <summary>
        /// Internal syncrhonize process
        /// </summary>
        private bool DoSynchronize(ActionTask task, object argument)
        {
            // ListLoad is called before OnSynchronize runs.
            base.ListLoad();
            bool result = false;
            try
            {
                result = this.OnSynchronize(task, argument);
            }
            catch (Exception)
            {
                // An exception marks the state Failed before it propagates out of the task work.
                this.m_SyncState = SyncStatus.Failed;
                throw;
            }

            if (result) this.m_SyncState = SyncStatus.Completed;
            else this.m_SyncState = SyncStatus.Failed;

            return result;
        }

        /// <summary>
        /// Synchronize as asynchronous process
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="owner"></param>
        /// <returns></returns>
        public ITaskResult Synchronize(TaskCompletedHandler callback, object owner)
        {
            this.m_SyncState = SyncStatus.Synchronizing;
            ActionTask task = this.CreateSyncTask(callback, owner);
            task.Start();
            return task;
        }

        /// <summary>
        /// synchronize status
        /// </summary>
        public SyncStatus SyncState
        {
            get { return this.m_SyncState; }
            // Settable from outside, unlike the other sync bases.
            set { this.m_SyncState = value; }
        }

        /// <summary>
        /// synchronize features
        /// </summary>
        public virtual SyncFeature Feature
        {
            get { return SyncFeature.Pull; }
        }

        /// <summary>
        /// synchronize version
        /// </summary>
        int ISyncProvider.SyncVersion
        {
            // The version is the list's HistoryIndex, not a counter kept here.
            get { return base.HistoryIndex; }
        }
    }
}
