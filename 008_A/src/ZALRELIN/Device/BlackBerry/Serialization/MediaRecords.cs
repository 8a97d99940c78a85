namespace ZALRELIN.Device.BlackBerry.Serialization
{
    using System;
    using System.Xml.Serialization;
    using A;

    /// <summary>
    /// 音频视频文件记录
    /// </summary>
    public class BaseMediaRecord : WVD
    {
        /// <summary>
        /// Attributes below is marked XmlIgnore, so it is neither written nor read back and must be
        /// set again after loading.
        /// </summary>
        public string Title;
        public MediaType MediaType;
        public long Size;
        public DateTime AddedTime;
        public DateTime ModifiedTime;
        /// <summary>
        /// 存储介质
        /// </summary>
        public CJH StoreMedium;
        /// <summary>
        /// atts
        /// </summary>
        [XmlIgnore()]
        public DJH Attributes;
    }

    /// <summary>
    /// 文件句柄
    /// </summary>
    public class FileMediaRecord : BaseMediaRecord
    {
        public string FileName;
        public string Extension;
        public string Path;
        public string MimeType;
        /// <summary>
        /// Written as base64 by XmlSerializer. It is null when absent.
        /// </summary>
        public byte[] Thumbnail;
    }
    /// <summary>
    /// 媒体文件记录
    /// </summary>
    internal class MediaRecord : FileMediaRecord
    {
        public MediaCategoryType Category;
    }
    /// <summary>
    /// 可回放媒体
    /// </summary>
    internal class PlayableMediaRecord : MediaRecord
    {
        /// <summary>
        /// Media ids are long, while contact and message ids are int.
        /// </summary>
        public long Id;
        public double Duration;
        public string Artist;
        public string Album;
        public string Genre;
        /// <summary>
        /// A missing Year deserializes as 0.
        /// </summary>
        public int Year;
    }
    internal class BaseFolderRecord : WVD
    {
        public string Title;
        public QJH Category;
        /// <summary>
        /// Excluded from XML, like Attributes on BaseMediaRecord.
        /// </summary>
        [XmlIgnore()]
        public DJH Attributes;
    }
    internal class MediaFolderRecord : BaseFolderRecord
    {
        public long Id;
        public string Path;
    }
}
