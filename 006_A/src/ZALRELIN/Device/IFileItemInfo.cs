namespace ZALRELIN.Device
{
    using System;

    /// <summary>
    /// What a file item tells of its file: path, size, media type, extension and times
    /// (MobileFileEntryItem.FromFileData copies them; MobileFileObjectList finds by the path).
    /// DateTime.MinValue is an unknown time.
    /// </summary>
    internal interface IFileItemInfo
    {
        string Path { get; }

        long Size { get; }

        MediaType MediaType { get; }

        string Extension { get; }

        DateTime AddedTime { get; }

        DateTime ModifiedTime { get; }
    }
}
