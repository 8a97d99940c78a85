namespace ZALRELIN.Device
{
    using System;
    using System.IO;
    // Joined to the Core's names: the item is the Core's file item XIH, a copy's source ZYJ and
    // target VYJ, the storage CJH, and the task framework.
    using IFileDataItem = A.XIH;
    using ISourceFileEntry = A.ZYJ;
    using ITargetFileEntry = A.VYJ;
    using StreamAccessMode = A.PUK;
    using DataObjectStorage = A.CJH;
    using ActionTask = A.RLK;
    using ITaskResult = A.MMK;
    using TaskCompletedHandler = A.BKK;

    /// <summary>
    /// 设备文件数据项基类
    /// </summary>
    /// <typeparam name="I"></typeparam>
    internal abstract class MobileFileEntryItem<I> : MobileDataItem<I>, IFileDataItem where I : FileItemEntry, new()
    {
        /// <summary>
        /// Each concrete item supplies the file system its file operations go through.
        /// </summary>
        public abstract MobileFileSystem FileSystem
        {
            get;
        }

        /// <summary>
        /// New items are device objects on internal storage until set otherwise.
        /// </summary>
        public MobileFileEntryItem()
        {
            this.BaseData.Format = MediaFormat.DeviceObject;
            this.BaseData.StoreMedium = DataObjectStorage.InternalStorage;
        }

        /// <summary>
        /// "Music/song.mp3" gives Title "song", FileName "song.mp3" and Extension "mp3" without the
        /// dot. A null or empty path leaves the name fields unset, but the times are still stamped.
        /// </summary>
        public MobileFileEntryItem(string sourcePath)
            : this()
        {
            if (!string.IsNullOrEmpty(sourcePath))
            {
                this.BaseData.Title = System.IO.Path.GetFileNameWithoutExtension(sourcePath);
                this.BaseData.FileName = System.IO.Path.GetFileName(sourcePath);
                this.BaseData.Extension = System.IO.Path.GetExtension(sourcePath).TrimStart('.');
                this.BaseData.Path = sourcePath;
            }

            this.BaseData.AddedTime = Utility.TimeToString(DateTime.Now);
            // A new item starts with the modified time equal to the added time.
            this.BaseData.ModifiedTime = this.BaseData.AddedTime;
        }

        /// <summary>
        /// 从本地文件获取项目信息
        /// </summary>
        /// <param name="fileData"></param>
        public virtual void FromFileData(object fileData)
        {
            // Data that is not IFileItemInfo is ignored.
            IFileItemInfo fi = fileData as IFileItemInfo;
            if (fi != null)
            {
                this.BaseData.Size = fi.Size;
                this.BaseData.MediaType = fi.MediaType;
                this.BaseData.Extension = fi.Extension;
                // DateTime.MinValue means unknown, so the current time value is kept.
                if (fi.AddedTime != DateTime.MinValue)
                {
                    this.BaseData.AddedTime = Utility.TimeToString(fi.AddedTime);
                }
                if (fi.ModifiedTime != DateTime.MinValue)
                {
                    this.BaseData.ModifiedTime = Utility.TimeToString(fi.ModifiedTime);
                }
            }
        }

        public Stream OpenFile(StreamAccessMode accessMode, FileOptions options)
        {
            return this.FileSystem.OpenFile(this.Path, accessMode, options);
        }

        public ITaskResult ExportFileAsync(ITargetFileEntry targetFile, TaskCompletedHandler callback, object owner)
        {
            return this.FileSystem.ExportFileAsync(this.Path, targetFile, callback, owner);
        }

        public ITaskResult SaveFileAsync(ISourceFileEntry sourceFile, TaskCompletedHandler callback, object owner)
        {
            // Size comes from the source length when the copy is queued, not from what reaches the
            // device.
            this.BaseData.Size = sourceFile.Length;
            return this.FileSystem.SaveFileAsync(this.Path, sourceFile, callback, owner);
        }

        public ITaskResult ExportThumbnailAsync(ITargetFileEntry targetFile, System.Drawing.Size thumbnailSize, TaskCompletedHandler callback, object owner)
        {
            // Started directly instead of being placed on the device task queue.
            ActionTask task = ActionTask.Create<ITargetFileEntry, System.Drawing.Size>(string.Empty, new TaskHandler<ITargetFileEntry, System.Drawing.Size>(this.ExportThumbnail), targetFile, thumbnailSize, callback, owner);
            task.Start();
            return task;
        }

        private bool ExportThumbnail(ActionTask task, ITargetFileEntry targetFile, System.Drawing.Size thumbnailSize)
        {
            byte[] thumbnail = this.BaseData.Thumbnail;
            // Without a stored thumbnail no target file is opened and the result is false.
            bool result = thumbnail != null && thumbnail.Length > 0;
            if (result)
            {
                using (Stream destStream = targetFile.OpenForWrite(FileOptions.SequentialScan))
                {
                    destStream.Write(thumbnail, 0, thumbnail.Length);
                }
            }
            return result;
        }

        public ITaskResult ImportThumbnailAsync(ISourceFileEntry sourceFile, TaskCompletedHandler callback, object owner)
        {
            ActionTask task = ActionTask.Create<ISourceFileEntry>(string.Empty, new TaskHandler<ISourceFileEntry>(this.ImportThumbnail), sourceFile, callback, owner);
            task.Start();
            return task;
        }

        private bool ImportThumbnail(ActionTask task, ISourceFileEntry sourceFile)
        {
            // A zero-length source returns false without opening the stream. The thumbnail is read
            // until the full length arrives or the stream ends, and counts as imported only if the
            // full length was read.
            int size = (int)sourceFile.Length;
            bool result = size > 0;
            if (result)
            {
                using (Stream sourceStream = sourceFile.OpenForRead(FileOptions.SequentialScan))
                {
                    this.BaseData.Thumbnail = new byte[size];
                    int read = 0;
                    int n;
                    while (read < size && (n = sourceStream.Read(this.BaseData.Thumbnail, read, size - read)) > 0)
                    {
                        read += n;
                    }
                    result = read == size;
                }
            }
            return result;
        }

        public MediaType MediaType
        {
            get
            {
                return this.BaseData.MediaType;
            }

            set
            {
                this.BaseData.MediaType = value;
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

        public string FileName
        {
            get
            {
                return this.BaseData.FileName;
            }
        }

        public string Path
        {
            get
            {
                return this.BaseData.Path;
            }
        }

        public string Extension
        {
            get
            {
                return this.BaseData.Extension;
            }
        }

        public string MimeType
        {
            get
            {
                return this.BaseData.MimeType;
            }
        }

        public DataObjectStorage StoreMedium
        {
            get
            {
                return this.BaseData.StoreMedium;
            }

            set
            {
                this.BaseData.StoreMedium = value;
            }
        }

        public MediaFormat Format
        {
            get
            {
                return this.BaseData.Format;
            }
        }

        public DateTime AddedTime
        {
            get
            {
                // Times are held as strings in the base data and converted on every get and set.
                return Utility.StringToTime(this.BaseData.AddedTime);
            }

            set
            {
                this.BaseData.AddedTime = Utility.TimeToString(value);
            }
        }

        public DateTime ModifiedTime
        {
            get
            {
                return Utility.StringToTime(this.BaseData.ModifiedTime);
            }

            set
            {
                this.BaseData.ModifiedTime = Utility.TimeToString(value);
            }
        }

        public long Size
        {
            get
            {
                return this.BaseData.Size;
            }
        }

        // IFileDataItem is the Core's XIH: its members are this item's under their XIH names.
        string IFileDataItem.JC
        {
            get { return this.FileName; }
        }

        string IFileDataItem.LC
        {
            get { return this.Extension; }
        }

        string IFileDataItem.NC
        {
            get { return this.Path; }
        }

        string IFileDataItem.DD
        {
            get { return this.MimeType; }
        }

        DataObjectStorage IFileDataItem.CD
        {
            get { return this.StoreMedium; }
        }

        ITaskResult IFileDataItem.EC(ITargetFileEntry targetFile, TaskCompletedHandler callback, object owner)
        {
            return this.ExportFileAsync(targetFile, callback, owner);
        }
    }
}
