namespace ZALRELIN.Device
{
    using System;

    /// <summary>
    /// Synchronize provider base with update and commit support
    /// </summary>
    internal abstract class SyncUpdateProviderBase : SyncProviderBase, ISyncDelete, ISyncUpdate, IDataItemEnumerateProvider, ISyncProvider
    {
        /// <summary>
        /// Update implement method
        /// </summary>
        /// <param name="task"></param>
        /// <param name="argument"></param>
        /// <returns></returns>
        protected abstract bool OnUpdate(ActionTask task, object argument);

        protected SyncUpdateProviderBase()
        {
        }

        /// <summary>
        /// Update in the given task, or right away without one
        /// </summary>
        /// <param name="parentTask"></param>
        /// <returns></returns>
        public bool UpdateNow(ActionTask parentTask)
        {
            // No callback or item handler, since the result is returned directly.
            ActionTask task = this.CreateUpdateTask(null, null, TaskOwner.Default);
            if (parentTask != null)
            {
                return parentTask.RunSubTask(task);
            }
            return task.Run();
        }

        public ITaskResult Update(TaskCompletedHandler callback, ItemSyncHandler itemHandler, object owner)
        {
            ActionTask task = this.CreateUpdateTask(callback, itemHandler, owner);
            task.Start();
            return task;
        }

        public ITaskResult Update(TaskCompletedHandler callback, object owner)
        {
            return this.Update(callback, null, owner);
        }

        internal ActionTask CreateUpdateTask(TaskCompletedHandler callback, ItemSyncHandler itemHandler, object owner)
        {
            ActionTask task = new ActionTask(new TaskWorkHandler(this.DoUpdate), itemHandler, callback, owner);
            return task;
        }

        private bool DoUpdate(ActionTask task, object argument)
        {
            // Unlike the list bases, no per-item results are reported here.
            return this.OnUpdate(task, argument);
        }

        /// <summary>
        /// Create and start the commit task
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="owner"></param>
        /// <returns></returns>
        public ITaskResult Commit(TaskCompletedHandler callback, object owner)
        {
            ActionTask task = new ActionTask(new TaskWorkHandler(this.DoCommit), null, callback, owner);
            task.Start();
            return task;
        }

        private bool DoCommit(ActionTask task, object argument)
        {
            // Only success changes the state, to Completed; a failed commit leaves SyncState as it
            // was.
            bool result = this.OnCommit(task, argument);
            if (result)
            {
                this.m_SyncState = SyncStatus.Completed;
            }
            return result;
        }

        protected virtual bool OnCommit(ActionTask task, object argument)
        {
            return true;
        }

        public ITaskResult Request(SyncRequest mode, TaskCompletedHandler callback, object owner)
        {
            switch (mode)
            {
                case SyncRequest.Skip:
                    return new CompletedTaskResult(true, callback, owner);
                case SyncRequest.Load:
                    // Once a synchronization has completed, Load returns an already completed
                    // result instead of synchronizing again.
                    if (this.SyncState == SyncStatus.Completed)
                    {
                        return new CompletedTaskResult(true, callback, owner);
                    }
                    return this.Synchronize(callback, owner);
                case SyncRequest.Commit:
                    // The commit task is started and handed back.
                    return this.Commit(callback, owner);
                default:
                    // Any other mode throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public ITaskResult Release(SyncRequest mode, TaskCompletedHandler callback, object owner)
        {
            return null;
        }

        /// <summary>
        /// synchronize features
        /// </summary>
        public override SyncFeature Feature
        {
            get { return base.Feature | SyncFeature.Push; }
        }

        /// <summary>
        /// supported operations
        /// </summary>
        public virtual SyncOperation Operations
        {
            get { return SyncOperation.Update; }
        }
    }
}
