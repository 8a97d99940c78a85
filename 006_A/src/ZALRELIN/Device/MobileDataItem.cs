namespace ZALRELIN.Device
{
    using System;
    // Joined to the Core's names: the task framework (ActionTask is RLK, ItemCommitTask HWD...).
    using ActionTask = A.RLK;
    using ItemCommitTask = A.HWD;
    using ITaskResult = A.MMK;
    using ItemSyncHandler = A.DKK;
    using TaskCompletedEventArgs = A.CKK;
    using TaskCompletedHandler = A.BKK;
    using TaskResultState = A.AKK;
    using TaskWorkHandler = A.DLK;
    using ItemState = A.YVD;

    /// <summary>
    /// 设备数据项基类
    /// </summary>
    /// <typeparam name="I"></typeparam>
    internal abstract class MobileDataItem<I> : DataItemBase<I> where I : class, ICloneable, new()
    {
        public MobileDataItem()
        {
        }

        public ITaskResult Commit(ItemSyncHandler itemHandler, object owner)
        {
            // The commit runs in its own started task, not on the device queue.
            ItemCommitTask task = new ItemCommitTask(new TaskWorkHandler(this.OnCommit), null, new TaskCompletedHandler(this.OnCommitCompleted), owner, itemHandler, this);
            ((ActionTask)task).Start();
            return task;
        }

        /// <summary>
        /// A deleted item accepts its changes during the work itself; any successful commit accepts
        /// again on completion.
        /// </summary>
        protected virtual bool OnCommit(ActionTask task, object argument)
        {
            if (base.State == ItemState.Deleted)
            {
                this.AcceptChanges();
            }
            return true;
        }

        private void OnCommitCompleted(object sender, TaskCompletedEventArgs e)
        {
            if (e.State == TaskResultState.Succeeded)
            {
                this.AcceptChanges();
            }
        }
    }
}
