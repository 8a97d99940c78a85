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
    /// 设备远程目录数据项
    /// </summary>
    /// <typeparam name="I"></typeparam>
    internal abstract class MobileRemoteDataItem<I> : DataItemBase<I> where I : RemotePathItemEntry, new()
    {
        protected abstract MobileFileSystem FileSystem
        {
            get;
        }

        public MobileRemoteDataItem()
        {
            this.BaseData.Format = MediaFormat.DeviceObject;
        }

        public MobileRemoteDataItem(string sourcePath, CatalogCategory category)
            : this()
        {
            // "/Music/Pop" gives Title "Pop" and Path "Music/Pop". sourcePath must not be null
            // because TrimStart is called on it.
            this.BaseData.Title = System.IO.Path.GetFileNameWithoutExtension(sourcePath);
            this.BaseData.Path = sourcePath.TrimStart('/');
            this.BaseData.Category = category;
        }

        public ITaskResult Commit(ItemSyncHandler itemHandler, object owner)
        {
            ItemCommitTask task = new ItemCommitTask(new TaskWorkHandler(this.OnCommit), null, new TaskCompletedHandler(this.OnCommitCompleted), owner, itemHandler, this);
            ((ActionTask)task).Start();
            return task;
        }

        /// <summary>
        /// Committing means making sure the directory exists; a failed CreateDirectory returns
        /// false, so changes are not accepted.
        /// </summary>
        protected virtual bool OnCommit(ActionTask task, object argument)
        {
            MobileFileSystem fileSystem = this.FileSystem;
            return fileSystem.CreateDirectory(this.Path);
        }

        private void OnCommitCompleted(object sender, TaskCompletedEventArgs e)
        {
            if (e.State == TaskResultState.Succeeded)
            {
                this.AcceptChanges();
            }
        }

        public string Path
        {
            get
            {
                return this.BaseData.Path;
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
