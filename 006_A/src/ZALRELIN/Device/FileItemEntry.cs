namespace ZALRELIN.Device
{
    using System;
    // Joined to the Core's names: where a file item is stored is CJH.
    using DataObjectStorage = A.CJH;

    /// <summary>
    /// The record of a file item on a device (MobileFileEntryItem.BaseData). Times are kept as
    /// text (Utility.TimeToString); the extension has no dot.
    /// </summary>
    internal class FileItemEntry : A.WVD
    {
        public MediaFormat Format;
        public DataObjectStorage StoreMedium;
        public string Title;
        public string FileName;
        public string Extension;
        public string Path;
        public string AddedTime;
        public string ModifiedTime;
        public long Size;
        public MediaType MediaType;
        public byte[] Thumbnail;
        public string MimeType;
    }
}
