namespace ZALRELIN.Device
{
    /// <summary>
    /// The attributes of a file system entry (IFileSystemEntry); device objects are all normal.
    /// </summary>
    internal enum EntryAttributes
    {
        Normal
    }
}
