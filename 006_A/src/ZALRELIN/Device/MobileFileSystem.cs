namespace ZALRELIN.Device
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    // Joined to the Core's names: the file system is HMH, its path rules IMH, a copy's source ZYJ
    // and target VYJ, and the task framework (ITaskState is TLK).
    using FileSystemBase = A.HMH;
    using FileSystemCharConverter = A.IMH;
    using ISourceFileEntry = A.ZYJ;
    using ITargetFileEntry = A.VYJ;
    using StreamAccessMode = A.PUK;
    using ActionTask = A.RLK;
    using ITaskResult = A.MMK;
    using ITaskState = A.TLK;
    using TaskCompletedHandler = A.BKK;

    /// <summary>
    /// Device FileSystem support interface implements.
    /// </summary>
    internal class MobileFileSystem : FileSystemBase
    {
        /// <summary>
        /// Upper bound of the read buffer when saving to the device; CopyStream may shrink it for
        /// small sources.
        /// </summary>
        private const int CopyTransferBufferSize = 64 * 1024;   // 64k
        /// <summary>
        /// Upper bound of the read buffer when exporting from the device, also subject to the cap
        /// in CopyStream.
        /// </summary>
        private const int MoveCopyTransferBufdSize = 128 * 1024;// 128k

        // MobileDevice object instance
        private MobileDevice mobileDevice;

        // Device task queue, its sync root also locks file access
        private readonly ITaskQueue taskQueue = new DeviceTaskQueue();

        /// <summary>
        /// Construct new instance of MobileFileSystem with MobileDevice.
        /// </summary>
        /// <param name="mobileDevice">MobileDevice instance.</param>
        public MobileFileSystem(MobileDevice mobileDevice)
        {
            this.mobileDevice = mobileDevice;
        }

        /// <summary>
        /// One converter instance is shared by every file system and returned by CharConv.
        /// </summary>
        static private readonly MobileFileSystemCharConverter BaseCharConverterInstance = new MobileFileSystemCharConverter();

        public void ClearTasks()
        {
            this.taskQueue.Clear();
        }

        /// <summary>
        /// device instance
        /// </summary>
        private MobileDeviceCore mdo
        {
            // Read through mobileDevice on every access, so it always refers to the device object
            // the MobileDevice holds at that moment.
            get { return this.mobileDevice._MobileDeviceObject; }
        }

        /// <summary>
        /// task queue instance
        /// </summary>
        private ITaskQueue TaskQueue
        {
            get { return this.taskQueue; }
        }

        /// <summary>
        /// Returns default(T) when the key does not exist, e.g. 0 for int or null for a class; a
        /// stored object of another type makes the cast throw.
        /// </summary>
        public T ReadObject<T>(string key)
        {
            object result = this.ReadObject(key, typeof(T));
            if (result != null)
            {
                return (T)result;
            }
            return default(T);
        }

        /// <summary>
        /// Only the device read happens under the lock; parsing runs after the lock is released.
        /// Returns null when the key does not exist.
        /// </summary>
        public object ReadObject(string key, Type objType)
        {
            DataObject objData = null;
            lock (this.TaskQueue.SyncRoot)
            {
                DataObjectInfo thisInfo = mdo.ObjectInfo(key);
                if (thisInfo.Exists)
                {
                    using (Stream objectStream = thisInfo.OpenRead())
                    {
                        objData = DataObject.Load(objectStream, SerializeFormat.Binary);
                    }
                }
            }

            if (objData != null)
            {
                DataObjectHandler objHandler = new DataObjectHandler();
                return objHandler.ParseObject(objData, objType);
            }

            return null;
        }

        /// <summary>
        /// Fills the given obj instead of creating one; when the key does not exist obj is left
        /// untouched.
        /// </summary>
        public void ReadObject(string key, Type objType, object obj)
        {
            DataObject objData = null;
            lock (this.TaskQueue.SyncRoot)
            {
                DataObjectInfo thisInfo = mdo.ObjectInfo(key);
                if (thisInfo.Exists)
                {
                    using (Stream objectStream = thisInfo.OpenRead())
                    {
                        objData = DataObject.Load(objectStream, SerializeFormat.Binary);
                    }
                }
            }

            if (objData != null)
            {
                DataObjectHandler objHandler = new DataObjectHandler();
                objHandler.ParseObject(objData, obj, objType);
            }
        }

        /// <summary>
        /// Uses the runtime type of obj, so obj must not be null.
        /// </summary>
        public bool WriteObject(string key, object obj)
        {
            return this.WriteObject(key, obj.GetType(), obj);
        }

        /// <summary>
        /// The data is built before taking the lock so the lock covers only the device write.
        /// Failures surface as exceptions; a normal return is always true.
        /// </summary>
        public bool WriteObject(string key, Type objType, object obj)
        {
            DataObjectHandler objHandler = new DataObjectHandler();
            DataObject objData = new DataObject();
            objHandler.BuildData(objData, objType, obj);
            lock (this.TaskQueue.SyncRoot)
            {
                DataObjectInfo thisInfo = mdo.ObjectInfo(key);
                using (Stream objectStream = thisInfo.OpenWrite())
                {
                    objData.Save(objectStream, SerializeFormat.Binary);
                }
            }
            return true;
        }

        /// <summary>
        /// Save a file to the device
        /// </summary>
        /// <param name="key">device file path</param>
        /// <param name="sourceFile">source file entry</param>
        /// <param name="callback"></param>
        /// <param name="Owner"></param>
        /// <returns></returns>
        public ITaskResult SaveFileAsync(string key, ISourceFileEntry sourceFile, TaskCompletedHandler callback, object Owner)
        {
            // The task runs on the device queue, so transfers run one at a time in the order they
            // were queued.
            ActionTask task = ActionTask.Create<string, ISourceFileEntry>("", new TaskHandler<string, ISourceFileEntry>(this.SaveFile), key, sourceFile, callback, Owner);
            this.TaskQueue.Enqueue((ITask)task);
            return task;
        }

        private bool SaveFile(ActionTask task, string key, ISourceFileEntry sourceFile)
        {
            // Holding the queue's sync root keeps direct calls such as ReadObject off the device
            // during the copy.
            lock (this.TaskQueue.SyncRoot)
            {
                using (Stream sourceStream = sourceFile.OpenForRead(FileOptions.SequentialScan))
                using (Stream destStream = this.mdo.CreateFile(key))
                {
                    return CopyStream(task, sourceStream, destStream, CopyTransferBufferSize);
                }
            }
        }

        /// <summary>
        /// The buffer is capped at max(8 KB, length / 4), so sources above 32 KB take at least four
        /// reads and report progress in steps. A 100,000 byte file gets a 25,000 byte buffer and
        /// reports 25, 50, 75 and 100; a 1,000 byte file gets 8,192 bytes and a single read.
        /// </summary>
        private bool CopyStream(ActionTask task, Stream sourceStream, Stream destStream, int TransferBufferSize)
        {
            long sourceLength = sourceStream.Length;
            long sourceSize2 = Math.Max(8192L, sourceLength / 4);
            if (TransferBufferSize > sourceSize2)
            {
                TransferBufferSize = (int)sourceSize2;
            }

            byte[] buff = new byte[TransferBufferSize];
            int read;
            long count = 0;

            int npct0 = 0;
            // Suspending is checked before each read, so a cancel ends the loop between chunks.
            while (!((ITaskState)task).Suspending && (read = sourceStream.Read(buff, 0, buff.Length)) > 0)
            {
                destStream.Write(buff, 0, read);
                count += read;
                // A zero-length source never enters the loop, so this division only runs with
                // sourceLength above zero. Progress is sent only when the whole percent rises,
                // e.g. 25,000 of 100,000 bytes gives 25.
                int npct = (int)(count * 100 / sourceLength);
                if (npct > npct0)
                {
                    npct0 = npct;
                    ((ITaskState)task).NotifyProgress(npct0);
                }
            }

            destStream.Flush();

            return true;
        }

        /// <summary>
        /// Export a device file
        /// </summary>
        /// <param name="key">device file path</param>
        /// <param name="targetFile">target file entry</param>
        /// <param name="callback"></param>
        /// <param name="Owner"></param>
        /// <returns></returns>
        public ITaskResult ExportFileAsync(string key, ITargetFileEntry targetFile, TaskCompletedHandler callback, object Owner)
        {
            ActionTask task = ActionTask.Create<string, ITargetFileEntry>("", new TaskHandler<string, ITargetFileEntry>(this.ExportFile), key, targetFile, callback, Owner);
            this.TaskQueue.Enqueue((ITask)task);
            return task;
        }

        private bool ExportFile(ActionTask task, string key, ITargetFileEntry targetFile)
        {
            lock (this.TaskQueue.SyncRoot)
            {
                using (Stream sourceStream = this.mdo.OpenFile(key))
                using (Stream destStream = targetFile.OpenForWrite(FileOptions.SequentialScan))
                {
                    return this.CopyStream(task, sourceStream, destStream, MoveCopyTransferBufdSize);
                }
            }
        }

        /// <summary>
        /// Wraps a local file path in a target entry and queues the same export.
        /// </summary>
        public ITaskResult ExportFileAsync(string key, string destFileName, TaskCompletedHandler callback, object Owner)
        {
            return this.ExportFileAsync(key, (ITargetFileEntry)new FileSystemTargetFileEntry(destFileName), callback, Owner);
        }

        /// <summary>
        /// open a device file
        /// </summary>
        /// <param name="key">file path</param>
        /// <param name="accessMode">stream access mode</param>
        /// <param name="options">file options</param>
        /// <returns>result</returns>
        public Stream OpenFile(string key, StreamAccessMode accessMode, FileOptions options)
        {
            // The lock covers only opening; the returned stream is used outside it, and the caller
            // disposes it.
            lock (this.TaskQueue.SyncRoot)
            {
                DataObjectInfo fileInfo = this.mdo.ObjectInfo(key);
                // Write streams are returned as they are, so options apply only to read streams.
                if (accessMode == StreamAccessMode.Write)
                {
                    return fileInfo.OpenWrite();
                }

                Stream fileStream = fileInfo.OpenRead();
                return StreamWrapper.Create(fileStream, options);
            }
        }

        /// <summary>
        /// Delete a file
        /// </summary>
        /// <param name="key">file path</param>
        /// <returns>whether the file existed</returns>
        public bool DeleteFile(string key)
        {
            lock (this.TaskQueue.SyncRoot)
            {
                DataObjectInfo thisInfo = mdo.ObjectInfo(key);
                bool exists = thisInfo.Exists;
                // Delete is called even when the entry is absent; the result reports whether it
                // existed before the call.
                thisInfo.Delete();
                return exists;
            }
        }

        public bool MoveFile(string sourceFileName, string destFileName)
        {
            throw new NotSupportedException();
        }

        public ITaskResult CopyFileAsync(string sourceFileName, string destFileName, bool overwrite, TaskCompletedHandler callback, object Owner)
        {
            throw new NotSupportedException();
        }

        public long GetFileSize(string key)
        {
            DataObjectInfo thisInfo = this.mdo.ObjectInfo(key);
            return thisInfo.Length;
        }

        /// <summary>
        /// Create a device directory
        /// </summary>
        /// <param name="key">directory</param>
        /// <returns>result</returns>
        public bool CreateDirectory(string key)
        {
            try
            {
                lock (this.TaskQueue.SyncRoot)
                {
                    DataDirectoryInfo thisInfo = mdo.DirectoryObjectInfo(key);
                    // An existing directory counts as success.
                    if (!thisInfo.Exists)
                    {
                        thisInfo.Create();
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any failure is traced and reported as false instead of thrown.
                System.Diagnostics.Trace.WriteLine("MobileFileSystem.CreateDirectory Exception: " + ex.Message);
            }
            return false;
        }

        public bool DirectoryDelete(string key, bool recurse)
        {
            return true;
        }

        public bool FileExists(string key)
        {
            DataObjectInfo thisInfo = this.mdo.ObjectInfo(key);
            return thisInfo.Exists;
        }

        /// <summary>
        /// Get a device object information
        /// </summary>
        /// <param name="key">file path</param>
        /// <returns>result</returns>
        public IFileSystemEntry GetFileInfo(string key)
        {
            return new ObjectFileEntry(this.mdo.ObjectInfo(key));
        }

        public string GetFullPath(string key)
        {
            throw new NotSupportedException();
        }

        public IFileSystemEntry[] GetFiles(string key)
        {
            List<ObjectFileEntry> filelist = new List<ObjectFileEntry>();
            DataObjectInfo file;
            DataObjectInfo[] files = this.mdo.EnumFiles(key, SearchOption.TopDirectoryOnly);
            for (int i = 0; i < files.Length; i++)
            {
                file = files[i];
                filelist.Add(new ObjectFileEntry(file));
            }
            return filelist.ToArray();
        }

        public IFileSystemEntry[] GetDirectoryInfos(string key)
        {
            List<ObjectDirectoryEntry> dirlist = new List<ObjectDirectoryEntry>();
            DataDirectoryInfo dir;
            DataDirectoryInfo[] dirs = this.mdo.EnumDirectories(key, SearchOption.TopDirectoryOnly);
            for (int i = 0; i < dirs.Length; i++)
            {
                dir = dirs[i];
                dirlist.Add(new ObjectDirectoryEntry(dir));
            }

            return dirlist.ToArray();
        }

        public IFileSystemEntry[] GetEntryInfos(string key)
        {
            List<IFileSystemEntry> entrylist = new List<IFileSystemEntry>();

            // Directories are listed before files.
            foreach (DataDirectoryInfo dir in this.mdo.EnumDirectories(key, SearchOption.TopDirectoryOnly))
            {
                entrylist.Add(new ObjectDirectoryEntry(dir));
            }

            foreach (DataObjectInfo file in this.mdo.EnumFiles(key, SearchOption.TopDirectoryOnly))
            {
                entrylist.Add(new ObjectFileEntry(file));
            }

            return entrylist.ToArray();
        }

        public bool DirectoryExists(string key)
        {
            throw new NotSupportedException();
        }

        public ITaskResult ExportThumbnailAsync(ITargetFileEntry targetFile, string key, Size thumbnailSize, TaskCompletedHandler callback, object Owner)
        {
            throw new NotSupportedException();
        }

        public ITaskResult ImportFileAsync(string sourceFileName, string destFileName, TaskCompletedHandler callback, FileImportOptions options, object Owner)
        {
            throw new NotSupportedException();
        }

        public FileSystemCharConverter CharConv
        {
            get { return BaseCharConverterInstance; }
        }

        // FileSystemBase is the Core's HMH: its DB is OpenFile, its UB CharConv.
        Stream FileSystemBase.DB(string key, StreamAccessMode accessMode, FileOptions options)
        {
            return this.OpenFile(key, accessMode, options);
        }

        FileSystemCharConverter FileSystemBase.UB
        {
            get { return this.CharConv; }
        }

        /// <summary>
        /// Device FileSystem char converter
        /// </summary>
        private class MobileFileSystemCharConverter : FileSystemCharConverter
        {
            public MobileFileSystemCharConverter()
            {
            }

            public string CombinePaths(string key1, string key2)
            {
                return Utility.PathCombine(key1, key2);
            }

            /// <summary>
            /// Device paths always use '/', whatever the host separator is.
            /// </summary>
            public char PathSeparatorChar
            {
                get { return '/'; }
            }

            // FileSystemCharConverter is the Core's IMH, whose I combines paths.
            string FileSystemCharConverter.I(string key1, string key2)
            {
                return this.CombinePaths(key1, key2);
            }
        }

        /// <summary>
        /// Wraps a device object as a file entry; attributes are always Normal, it is never hidden
        /// and it has no alternate name.
        /// </summary>
        internal class ObjectFileEntry : IFileSystemEntry
        {
            private DataObjectInfo fileinfo;

            public ObjectFileEntry(DataObjectInfo fi)
            {
                fileinfo = fi;
            }

            #region IFileSystemEntry 成员
            public string Path
            {
                get { return fileinfo.FullName; }
            }

            public EntryAttributes Attributes
            {
                get
                {
                    return EntryAttributes.Normal;
                }
            }

            public bool IsDirectory
            {
                get { return false; }
            }

            public DateTime CreationTime
            {
                get { return fileinfo.CreationTime; }
            }

            public string AlternateName
            {
                get { return string.Empty; }
            }

            public bool IsHidden
            {
                get { return false; }
            }

            public string Name
            {
                get { return fileinfo.Name; }
            }

            public long Size
            {
                get { return this.fileinfo.Length; }
            }

            public DateTime LastWriteTime
            {
                get { return this.fileinfo.CreationTime; /* use creation time */ }
            }
            #endregion
        }

        /// <summary>
        /// Directory counterpart of ObjectFileEntry; the alternate name is the full path and the
        /// size is always 0.
        /// </summary>
        internal class ObjectDirectoryEntry : IFileSystemEntry
        {
            private DataDirectoryInfo dirinfo;

            public ObjectDirectoryEntry(DataDirectoryInfo di)
            {
                dirinfo = di;
            }

            #region IFileSystemEntry 成员
            public string Path
            {
                get { return dirinfo.FullName; }
            }

            public EntryAttributes Attributes
            {
                get
                {
                    return EntryAttributes.Normal;
                }
            }

            public bool IsDirectory
            {
                get { return true; }
            }

            public DateTime CreationTime
            {
                get { return dirinfo.CreationTime; }
            }

            public string AlternateName
            {
                get { return dirinfo.FullName; }
            }

            public bool IsHidden
            {
                get { return false; }
            }

            public string Name
            {
                get { return this.dirinfo.Name; }
            }

            public DateTime LastWriteTime
            {
                get { return this.dirinfo.CreationTime; /* use creation time */ }
            }

            public long Size
            {
                get { return 0L; }
            }
            #endregion
        }
    }
}
