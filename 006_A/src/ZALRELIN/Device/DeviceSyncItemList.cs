namespace ZALRELIN.Device
{
    using System.Collections.Generic;

    /// <summary>
    /// 设备数据项同步列表
    /// </summary>
    /// <typeparam name="I"></typeparam>
    internal abstract class DeviceSyncItemList<I, Z> : DeviceDataItemList<I, Z>, ISyncDelete, ISyncUpdate, IDataItemEnumerateProvider, ISyncProvider
        where I : class, IDataItem, Z
    {
        /// <summary>
        /// Update implement method
        /// </summary>
        /// <param name="task"></param>
        /// <param name="argument"></param>
        /// <returns></returns>
        protected abstract bool OnUpdate(ActionTask task, object argument);

        protected DeviceSyncItemList()
        {
        }

        /// <summary>
        /// Clears the list, returns SyncState to None so it reads as never synchronized, then calls
        /// ListLoad again.
        /// </summary>
        public void Reset()
        {
            base.ListClear();
            this.m_SyncState = SyncStatus.None;
            base.ListLoad();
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
        /// Update process, reports the result and change of each item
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
                foreach (Z entry in (IEnumerable<Z>)this)
                {
                    I item = (I)entry;
                    ItemChangeKind change;
                    // The change kind follows each item's State, and any other state reports None;
                    // the result state is the same task-wide value for all items.
                    switch (item.State)
                    {
                        case ItemState.Added:
                            change = ItemChangeKind.Add;
                            break;
                        case ItemState.Deleted:
                            change = ItemChangeKind.Delete;
                            break;
                        case ItemState.Modified:
                            change = ItemChangeKind.Update;
                            break;
                        default:
                            change = ItemChangeKind.None;
                            break;
                    }

                    ItemSyncEventArgs e = new ItemSyncEventArgs(argument, item, state, ((ITaskState)task).Progress, ((ITaskState)task).Name, change);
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
            get { return base.Feature | SyncFeature.Push; }
        }

        /// <summary>
        /// supported operations
        /// </summary>
        public virtual SyncOperation Operations
        {
            // Only Update, while SyncUpdateItemList also lists Delete.
            get { return SyncOperation.Update; }
        }
    }
}
