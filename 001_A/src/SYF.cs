namespace A
{
    using System;

    /// <summary>What a device's file system tells of a file or folder (IDeviceFileSystem.TryGetInfo).</summary>
    internal struct SYF
    {
        public FileEntryKinds Kind;
        public long Size;
        public DateTime Modified;
    }
}
