namespace A
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// The disk of a phone that shows itself as a drive (the player's USB disk mode): here the phone's
    /// folder. One object under three contracts: the device file system of its connection
    /// (IDeviceFileSystem), the file manager of its media database (PureMP's IFileMan) and the phone's
    /// file system of the device model (HMH). A path is the phone's, from its root, or a full path of
    /// this computer (the database's copies in the temporary folder); folders are parted by '/'.
    /// </summary>
    internal sealed class PhoneDisk : IDeviceFileSystem, PureMP.IFileMan, HMH, IMH
    {
        private readonly string root;

        public PhoneDisk(string root)
        {
            this.root = Path.GetFullPath(root);
        }

        public string Root
        {
            get { return this.root; }
        }

        /// <summary>The file of this computer a path stands for.</summary>
        public string Local(string path)
        {
            string local = (path ?? string.Empty).Replace('\\', '/').Replace('/', Path.DirectorySeparatorChar);
            return Path.IsPathRooted(local) ? local : Path.Combine(this.root, local);
        }

        public bool TryGetInfo(out SYF info, string path)
        {
            info = new SYF();
            string local = this.Local(path);
            if (File.Exists(local))
            {
                FileInfo file = new FileInfo(local);
                info.Kind = FileEntryKinds.Files;
                info.Size = file.Length;
                info.Modified = file.LastWriteTime;
                return true;
            }
            if (Directory.Exists(local))
            {
                info.Kind = FileEntryKinds.Directories;
                info.Modified = Directory.GetLastWriteTime(local);
                return true;
            }
            return false;
        }

        public Stream OpenFile(string path, FileOpenMode mode)
        {
            string local = this.Local(path);
            switch (mode)
            {
                case FileOpenMode.Read:
                    return new FileStream(local, FileMode.Open, FileAccess.Read, FileShare.Read);
                case FileOpenMode.Write:
                case FileOpenMode.Create:
                    return new FileStream(local, FileMode.Create, FileAccess.Write);
                case FileOpenMode.Append:
                    return new FileStream(local, FileMode.Append, FileAccess.Write);
                default:
                    return new FileStream(local, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            }
        }

        /// <summary>A part of a file: length bytes from offset.</summary>
        public Stream OpenFile(string path, FileOpenMode mode, long offset, long length)
        {
            byte[] data = new byte[length];
            using (Stream file = this.OpenFile(path, FileOpenMode.Read))
            {
                file.Position = offset;
                int read = 0;
                while (read < length)
                {
                    int n = file.Read(data, read, (int)(length - read));
                    if (n <= 0)
                    {
                        break;
                    }
                    read += n;
                }
                return new MemoryStream(data, 0, read, false);
            }
        }

        public Stream OpenRead(string path)
        {
            return this.OpenFile(path, FileOpenMode.Read);
        }

        public string[] GetFiles(string path)
        {
            return this.GetFiles(path, FileEntryKinds.Files);
        }

        public string[] GetDirectories(string path)
        {
            return this.GetFiles(path, FileEntryKinds.Directories);
        }

        public string[] GetFiles(string path, FileEntryKinds kinds)
        {
            string local = this.Local(path);
            SearchOption option = (kinds & FileEntryKinds.Recursive) != 0 ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            List<string> found = new List<string>();
            if (Directory.Exists(local))
            {
                if ((kinds & FileEntryKinds.Files) != 0)
                {
                    found.AddRange(Directory.GetFiles(local, "*", option));
                }
                if ((kinds & FileEntryKinds.Directories) != 0)
                {
                    found.AddRange(Directory.GetDirectories(local, "*", option));
                }
            }
            return found.ToArray();
        }

        public bool FileExists(string path)
        {
            return File.Exists(this.Local(path));
        }

        public bool DirectoryExists(string path)
        {
            return Directory.Exists(this.Local(path));
        }

        public bool DeleteFile(string path)
        {
            string local = this.Local(path);
            if (!File.Exists(local))
            {
                return false;
            }
            File.Delete(local);
            return true;
        }

        public bool DeleteDirectory(string path)
        {
            string local = this.Local(path);
            if (!Directory.Exists(local))
            {
                return false;
            }
            Directory.Delete(local, true);
            return true;
        }

        public bool CreateDirectory(string path)
        {
            Directory.CreateDirectory(this.Local(path));
            return true;
        }

        public bool Move(string sourcePath, string targetPath)
        {
            File.Move(this.Local(sourcePath), this.Local(targetPath));
            return true;
        }

        public void Dispose()
        {
        }

        bool PureMP.IFileMan.IsFileExists(string path)
        {
            return this.FileExists(path);
        }

        bool PureMP.IFileMan.IsDirectoryExists(string path)
        {
            return this.DirectoryExists(path);
        }

        Stream PureMP.IFileMan.Open(string path, PureMP.FileAccessMode mode)
        {
            return this.OpenFile(path, mode == PureMP.FileAccessMode.Write ? FileOpenMode.Write : FileOpenMode.Read);
        }

        public IMH UB
        {
            get { return this; }
        }

        public Stream DB(string path, PUK mode, FileOptions options)
        {
            switch (mode)
            {
                case PUK.Write:
                    return this.OpenFile(path, FileOpenMode.Write);
                case PUK.ReadWrite:
                    return this.OpenFile(path, FileOpenMode.ReadWrite);
                default:
                    return this.OpenFile(path, FileOpenMode.Read);
            }
        }

        /// <summary>Joins two parts of a path of the phone.</summary>
        public string I(string first, string second)
        {
            return string.IsNullOrEmpty(first) ? second : first.TrimEnd('/') + "/" + (second ?? string.Empty).TrimStart('/');
        }
    }
}
