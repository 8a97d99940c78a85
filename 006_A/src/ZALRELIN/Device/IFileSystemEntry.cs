namespace ZALRELIN.Device
{
    using System;

    /// <summary>
    /// A file or folder as a file system lists it (MobileFileSystem.GetFileInfo, GetFiles,
    /// GetDirectoryInfos, GetEntryInfos).
    /// </summary>
    internal interface IFileSystemEntry
    {
        string Path { get; }

        EntryAttributes Attributes { get; }

        bool IsDirectory { get; }

        DateTime CreationTime { get; }

        string AlternateName { get; }

        bool IsHidden { get; }

        string Name { get; }

        long Size { get; }

        DateTime LastWriteTime { get; }
    }
}
