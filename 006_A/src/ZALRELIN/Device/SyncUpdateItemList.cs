namespace ZALRELIN.Device
{
    /// <summary>
    /// Synchronized item list with update support.
    /// </summary>
    /// <typeparam name="I"></typeparam>
    internal abstract class SyncUpdateItemList<I> : SyncItemList<I>, ISyncDelete, ISyncUpdate, IDataItemEnumerateProvider, ISyncProvider
        where I : class
    {
        /// <summary>
        /// Update implement method
        /// </summary>
        /// <param name="task"></param>
        /// <param name="argument"></param>
        /// <returns></returns>
        protected abstract bool OnUpdate(ActionTask task, object argument);

        protected SyncUpdateItemList()
        {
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
            // The item handler travels as the task argument, and DoUpdate takes it back from
            // there.
            ActionTask task = new ActionTask(new TaskWorkHandler(this.DoUpdate), itemHandler, callback, owner);
            return task;
        }

        /// <summary>
        /// Update process, reports the result for each item
        /// </summary>
        private bool DoUpdate(ActionTask task, object argument)
        {
            bool result = this.OnUpdate(task, argument);
            TaskResultState state;
            if (result)
            {
                state = TaskResultState.Succeeded;
            }
            else if (((ITaskState)task).Suspending)
            {
                state = TaskResultState.Cancelled;
            }
            else
            {
                state = TaskResultState.Failed;
            }

            ItemSyncHandler itemHandler = argument as ItemSyncHandler;
            if (itemHandler != null)
            {
                // Every item is reported with the same task-wide state and change kind None; there
                // is no per-item outcome.
                foreach (I item in this)
                {
                    ItemSyncEventArgs e = new ItemSyncEventArgs(argument, item, state, ((ITaskState)task).Progress, ((ITaskState)task).Name, ItemChangeKind.None);
                    itemHandler.Invoke(task, e);
                }
            }

            return result;
        }

        /// <summary>
        /// synchronize features
        /// </summary>
        public override SyncFeature Feature
        {
            // Adds Push to the Pull of the base list.
            get { return base.Feature | SyncFeature.Push; }
        }

        /// <summary>
        /// supported operations
        /// </summary>
        public virtual SyncOperation Operations
        {
            // Lists Delete as well as Update.
            get { return SyncOperation.Update | SyncOperation.Delete; }
        }
    }
}
