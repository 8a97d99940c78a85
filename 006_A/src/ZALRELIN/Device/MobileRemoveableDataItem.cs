namespace ZALRELIN.Device
{
    // Joined to the Core's names: the task framework (ActionTask is RLK, ItemCommitTask HWD...).
    using ActionTask = A.RLK;
    using ItemCommitTask = A.HWD;
    using ITaskResult = A.MMK;
    using ItemSyncHandler = A.DKK;
    using TaskCompletedEventArgs = A.CKK;
    using TaskCompletedHandler = A.BKK;
    using TaskResultState = A.AKK;
    using TaskWorkHandler = A.DLK;

    /// <summary>
    /// 设备分类数据项基类
    /// </summary>
    /// <typeparam name="I"></typeparam>
    internal abstract class MobileRemoveableDataItem<I> : DataItemBase<I> where I : CategoryItemEntryBase, new()
    {
        protected abstract MobileFileSystem FileSystem
        {
            get;
        }

        /// <summary>
        /// Category defaults to Album until a constructor argument replaces it.
        /// </summary>
        public MobileRemoveableDataItem()
        {
            this.BaseData.Format = MediaFormat.DeviceObject;
            this.BaseData.Category = CatalogCategory.Album;
        }

        public MobileRemoveableDataItem(string sourcePath, CatalogCategory category)
            : this()
        {
            // Title takes the whole source path, not just the file name.
            this.BaseData.Title = sourcePath;
            this.BaseData.Category = category;
        }

        public ITaskResult Commit(ItemSyncHandler itemHandler, object owner)
        {
            ItemCommitTask task = new ItemCommitTask(new TaskWorkHandler(this.OnCommit), null, new TaskCompletedHandler(this.OnCommitCompleted), owner, itemHandler, this);
            ((ActionTask)task).Start();
            return task;
        }

        /// <summary>
        /// Returns false unless overridden, so the commit task does not succeed and changes are not
        /// accepted.
        /// </summary>
        protected virtual bool OnCommit(ActionTask task, object argument)
        {
            return false;
        }

        private void OnCommitCompleted(object sender, TaskCompletedEventArgs e)
        {
            if (e.State == TaskResultState.Succeeded)
            {
                this.AcceptChanges();
            }
        }

        public string Title
        {
            get
            {
                return this.BaseData.Title;
            }

            set
            {
                this.BaseData.Title = value;
            }
        }

        public CatalogCategory Category
        {
            get
            {
                return this.BaseData.Category;
            }
        }

        public MediaFormat Format
        {
            get
            {
                return this.BaseData.Format;
            }
        }
    }
}
