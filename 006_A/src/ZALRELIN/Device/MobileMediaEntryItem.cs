namespace ZALRELIN.Device
{
    /// <summary>
    /// 设备媒体文件数据项
    /// </summary>
    /// <typeparam name="I"></typeparam>
    internal abstract class MobileMediaEntryItem<I> : MobileFileDataEntryItem<I> where I : MediaItemEntry, new()
    {
        public MobileMediaEntryItem()
        {
        }

        /// <summary>
        /// The given category replaces the one held after the base constructor ran.
        /// </summary>
        public MobileMediaEntryItem(string sourcePath, MediaCategoryType category)
            : base(sourcePath)
        {
            this.BaseData.Category = category;
        }

        public override void FromFileData(object fileData)
        {
            // File and category fields come first; media fields are copied only when the data is
            // IMediaInfo.
            base.FromFileData(fileData);
            IMediaInfo mi = fileData as IMediaInfo;
            if (mi != null)
            {
                this.BaseData.Duration = mi.Duration;
                this.BaseData.Artist = mi.Artist;
                this.BaseData.Album = mi.Album;
                this.BaseData.Genre = mi.Genre;
                this.BaseData.Year = mi.Year;
            }
        }

        public object Id
        {
            get
            {
                return this.BaseData.Id;
            }

            set
            {
                // The value must be a boxed long; a boxed int, for example, makes the cast throw
                // InvalidCastException.
                this.BaseData.Id = (long)value;
            }
        }

        public double Duration
        {
            get
            {
                return this.BaseData.Duration;
            }

            set
            {
                this.BaseData.Duration = value;
            }
        }

        public string Artist
        {
            get
            {
                return this.BaseData.Artist;
            }

            set
            {
                this.BaseData.Artist = value;
            }
        }

        public string Album
        {
            get
            {
                return this.BaseData.Album;
            }

            set
            {
                this.BaseData.Album = value;
            }
        }

        public string Genre
        {
            get
            {
                return this.BaseData.Genre;
            }

            set
            {
                this.BaseData.Genre = value;
            }
        }

        public int Year
        {
            get
            {
                return this.BaseData.Year;
            }

            set
            {
                this.BaseData.Year = value;
            }
        }
    }
}
