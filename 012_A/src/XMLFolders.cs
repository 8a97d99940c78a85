using System;
using System.IO;

namespace A
{
    /// <summary>
    /// Album stored in a WAC record. Every album starts with flags 391; the constructors keep that
    /// value, replace it, or add the 8 bit to it.
    /// </summary>
    class XAC : VVD<XAC.WAC>, GNH, NJH, FNH, DNH, XVD, YJK
    {
        private UAC device;
        private YAC items;
        private DJH flags = (DJH)391;

        /// <summary>
        /// Wraps an existing WAC. Audio, document, video and picture albums keep the starting
        /// flags, since ORing 391 into 391 changes nothing. Mixed and any kind not listed replace
        /// the flags with 256.
        /// </summary>
        public XAC(UAC device, Guid parentId, WAC data) : base(data)
        {
            this.device = device;
            items = new YAC(this);
            AQ.ParentId = parentId;
            DJH previous = flags;
            switch (data.Kind)
            {
            case HNH.Audios:
            case HNH.Documents:
            case HNH.Videos:
            case HNH.Pictures:
                flags |= (DJH)391;
                break;
            case HNH.Mixed:
            default:
                flags = (DJH)256;
                break;
            }
            if ((previous & (DJH)8) == (DJH)8)
            {
                flags |= (DJH)8;
            }
        }

        /// <summary>
        /// Creates a new album with a fresh Id. The 8 bit is added to the 391 default, so XC reads
        /// 399 until ClearNewFlag runs. The Index comes from device.GZ().
        /// </summary>
        public XAC(UAC device, Guid parentId, HNH kind, string title)
        {
            flags = (DJH)391;
            this.device = device;
            AQ.Index = device.GZ();
            flags |= (DJH)8;
            AQ.ParentId = parentId;
            AQ.Id = Guid.NewGuid();
            AQ.Title = title;
            AQ.Kind = kind;
            items = new YAC(this);
        }

        void ClearNewFlag()
        {
            // unchecked((DJH)(-9)) equals ~8, so only the 8 bit is cleared and the rest stay; 399
            // becomes 391.
            flags &= unchecked((DJH)(-9));
        }

        public MMK LB(DKK operation, object state)
        {
            return null;
        }

        /// <summary>
        /// The thumbnail comes from the cover media that Device.UD finds for HZ. With no cover,
        /// callers still get an operation object, a GMK built with false, rather than null.
        /// </summary>
        public MMK YB(VYJ request, System.Drawing.Size size, BKK callback, object state)
        {
            HBC cover = Device.UD(HZ);
            if (cover != null)
            {
                return cover.YB(request, size, callback, state);
            }
            return new GMK(false, callback, state);
        }

        object DNH.WC
        {
            get
            {
                return AQ.Id;
            }
        }

        public int Index
        {
            get
            {
                return AQ.Index;
            }
        }

        public Guid Id
        {
            get
            {
                return AQ.Id;
            }
        }

        object GNH.IR
        {
            get
            {
                return AQ.ParentId;
            }
        }

        public Guid IR
        {
            get
            {
                return AQ.ParentId;
            }
        }

        object GNH.KR
        {
            get
            {
                return HZ;
            }
            // value must be a boxed Guid. Any other type throws InvalidCastException, and null
            // throws NullReferenceException on unboxing.
            set
            {
                HZ = (Guid)value;
            }
        }

        public Guid HZ
        {
            get
            {
                return AQ.CoverId;
            }
            set
            {
                AQ.CoverId = value;
            }
        }

        public string Title
        {
            get
            {
                return AQ.Title;
            }
            set
            {
                AQ.Title = value;
            }
        }

        public QJH Category
        {
            get
            {
                return (QJH)4;
            }
        }

        public HNH JR
        {
            get
            {
                return AQ.Kind;
            }
        }

        JNH GNH.IT
        {
            get
            {
                return items;
            }
        }

        public YAC IT
        {
            get
            {
                return items;
            }
        }

        public DJH XC
        {
            get
            {
                return flags;
            }
        }

        public UAC Device
        {
            get
            {
                return device;
            }
        }

        /// <summary>
        /// Stored album record. Enabled starts true and Category starts at Media for every new
        /// record.
        /// </summary>
        public class WAC : WVD
        {
            public int Index;
            public Guid Id;
            public Guid ParentId;
            public string Title;
            public HNH Kind;
            public Guid CoverId;
            public bool Enabled;
            public QJH Category = QJH.Media;

            public WAC()
            {
                Enabled = true;
            }
        }
    }

    class YAC : ZALRELIN.Device.DataItemList<ABC, KNH>, JNH
    {
        private XAC album;

        internal YAC(XAC album)
        {
            this.album = album;
        }

        /// <summary>
        /// The base handler runs first, so the list already holds the change when the album is
        /// told. Only clear, insert and remove call XT, and only while the album's BU is Syncable;
        /// other change kinds and other states leave the album alone.
        /// </summary>
        protected override void RJ(DWD change)
        {
            base.RJ(change);
            ZVD kind = change.I;
            if ((kind == ZVD.ListClear || kind == ZVD.ListInsert || kind == ZVD.ListRemove) && album.BU == YVD.Syncable)
            {
                album.XT();
            }
        }

        KNH JNH.JB(object folderId, object mediaId)
        {
            return JB((Guid)folderId, (Guid)mediaId);
        }

        /// <summary>
        /// Each entry made here gets a new Id, order 0 and isNew set to true. JB itself checks
        /// nothing before adding.
        /// </summary>
        public ABC JB(Guid folderId, Guid mediaId)
        {
            ABC entry = new ABC(album, folderId, mediaId, true);
            Add(entry);
            return entry;
        }

        KNH JNH.TJ(object id)
        {
            return TJ((Guid)id);
        }

        /// <summary>
        /// Linear scan that returns the first entry whose WC equals id, or null when none matches.
        /// </summary>
        public KNH TJ(Guid id)
        {
            foreach (KNH item in this)
            {
                ABC entry = HGC.I(item);
                if (entry.WC == id)
                {
                    return entry;
                }
            }
            return null;
        }

        bool JNH.UJ(object id)
        {
            return UJ((Guid)id);
        }

        /// <summary>
        /// Scans from the end, so when ids repeat only the last match is removed and earlier ones
        /// stay. Returns false and changes nothing when no entry matches.
        /// </summary>
        public bool UJ(Guid id)
        {
            for (int index = (Count - 1); index >= 0; index--)
            {
                ABC entry = this[index];
                if (entry.WC == id)
                {
                    RemoveAt(index);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// IndexerName gives this indexer the compiled name VL, so its accessors are get_VL and
        /// set_VL.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("VL")]
        public new ABC this[int index]
        {
            get
            {
                return HGC.I(base[index]);
            }
            set
            {
                base[index] = value;
            }
        }

        bool JNH.TL(KNH item)
        {
            return Contains(item);
        }

        void JNH.Clear()
        {
            Clear();
        }

        bool JNH.UL(KNH item)
        {
            return Remove(item);
        }

        void JNH.RemoveAt(int index)
        {
            RemoveAt(index);
        }

        KNH JNH.this[int index]
        {
            get { return base[index]; }
        }
    }

    /// <summary>
    /// Album entry that links a media id in a folder. Media and Folder are held in fields, outside
    /// the AQ record.
    /// </summary>
    class ABC : VVD<ABC.ZAC>, KNH, DNH, XVD, YJK
    {
        private XAC album;
        private OJH folder;
        private YIH media;
        private bool isNew;

        /// <summary>
        /// Wraps an existing record; isNew stays false.
        /// </summary>
        public ABC(XAC album, Guid folderId, ABC.ZAC data) : base(data)
        {
            this.album = album;
            AQ.FolderId = folderId;
        }

        /// <summary>
        /// A fresh Id is generated every time, so two entries for the same media still differ in
        /// WC.
        /// </summary>
        public ABC(XAC album, Guid folderId, Guid mediaId, int order, bool isNew)
        {
            this.album = album;
            this.isNew = isNew;
            AQ.Id = Guid.NewGuid();
            AQ.FolderId = folderId;
            AQ.MediaId = mediaId;
            AQ.Order = order;
        }

        public ABC(XAC album, Guid folderId, Guid mediaId, bool isNew) : this(album, folderId, mediaId, 0, isNew)
        {
        }

        void ClearNewFlag()
        {
            isNew = false;
        }

        public MMK LB(DKK operation, object state)
        {
            return null;
        }

        public Guid WC
        {
            get
            {
                return AQ.Id;
            }
        }

        public Guid OJ
        {
            get
            {
                return AQ.MediaId;
            }
        }

        object DNH.WC
        {
            get
            {
                return AQ.Id;
            }
        }

        object KNH.CS
        {
            get
            {
                return AQ.FolderId;
            }
        }

        public Guid CS
        {
            get
            {
                return AQ.FolderId;
            }
        }

        object KNH.OJ
        {
            get
            {
                return AQ.MediaId;
            }
        }

        public int Order
        {
            get
            {
                return AQ.Order;
            }
            set
            {
                AQ.Order = value;
            }
        }

        public YIH Media
        {
            get
            {
                return media;
            }
            set
            {
                media = value;
            }
        }

        public OJH Folder
        {
            get
            {
                return folder;
            }
            set
            {
                folder = value;
            }
        }

        public class ZAC : WVD
        {
            public Guid Id;
            public Guid MediaId;
            public Guid FolderId;
            public int Order;
            public QJH Category;
        }
    }

    class BBC : ZALRELIN.Device.DataItemList<EBC, DOH>, EOH
    {
        private UAC device;

        internal BBC(UAC device)
        {
            this.device = device;
        }

        public DOH JB(string title, QJH category)
        {
            return MediaFolder;
        }

        /// <summary>
        /// Reading MediaFolder is what adds the media folder when none exists. Reading JT only
        /// looks and never creates.
        /// </summary>
        public void EnsureDefaultFolders()
        {
            EBC folder = MediaFolder;
            folder = JT;
        }

        /// <summary>
        /// First folder whose Category is Photos, or null. Unlike MediaFolder, this never adds a
        /// folder.
        /// </summary>
        public EBC JT
        {
            get
            {
                foreach (DOH item in this)
                {
                    EBC folder = DGC.I(item);
                    if (folder.Category == QJH.Photos)
                    {
                        return folder;
                    }
                }
                return null;
            }
        }

        DOH EOH.JT
        {
            get
            {
                return JT;
            }
        }

        /// <summary>
        /// This getter has a side effect. When no folder has Category Media, it creates one with
        /// index 0 and a new Id, adds it through ListAdd, and then calls YQ on it.
        /// </summary>
        public EBC MediaFolder
        {
            get
            {
                foreach (DOH item in this)
                {
                    EBC folder = DGC.I(item);
                    if (folder.Category == QJH.Media)
                    {
                        return folder;
                    }
                }
                EBC created = new EBC(device, 0, Guid.NewGuid(), AWM.I(QCC.I(16605), QCC.I(16638)), QJH.Media);
                base.ListAdd(created);
                created.YQ();
                return created;
            }
        }

        /// <summary>
        /// Case-insensitive match on NC under the current culture. Returns the first match, or
        /// null.
        /// </summary>
        public EBC UD(string title)
        {
            foreach (DOH item in this)
            {
                EBC folder = DGC.I(item);
                if (string.Compare(folder.NC, title, true) == 0)
                {
                    return folder;
                }
            }
            return null;
        }

        DOH EOH.UD(string title)
        {
            return UD(title);
        }

        void EOH.Clear()
        {
            Clear();
        }

        bool EOH.UL(DOH item)
        {
            return Remove(item);
        }

        void EOH.RemoveAt(int index)
        {
            RemoveAt(index);
        }

        DOH EOH.this[int index]
        {
            get { return base[index]; }
        }
    }

    class EBC : VVD<EBC.DBC>, DOH, OJH, NJH, DNH, XVD, YJK, FNH
    {
        private UAC device;
        private FBC items;
        private DJH flags;

        /// <summary>
        /// A folder of the device, new or read from it. Its items tell it of their changes.
        /// </summary>
        public EBC(UAC device, int index, Guid id, string title, QJH category) : base(new DBC(index, id, title, category, false))
        {
            this.device = device;
            items = new FBC(this);
            items.OT += OnItemsChanged;
        }

        /// <summary>
        /// Same rule as the album entry list: only clear, remove and insert call XT, and only while
        /// BU is Syncable.
        /// </summary>
        void OnItemsChanged(object sender, DWD change)
        {
            ZVD kind = change.I;
            if ((kind == ZVD.ListClear || kind == ZVD.ListRemove || kind == ZVD.ListInsert) && base.BU == YVD.Syncable)
            {
                base.XT();
            }
        }

        internal void TD(int index)
        {
            AQ.Index = index;
        }

        public MMK LB(DKK operation, object state)
        {
            return null;
        }

        /// <summary>
        /// Folders give no thumbnail; every call throws NotSupportedException.
        /// </summary>
        public MMK YB(VYJ request, System.Drawing.Size size, BKK callback, object state)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// (DJH)(-9) equals ~8, so only the 8 bit is cleared.
        /// </summary>
        internal void ClearNewFlag()
        {
            flags &= unchecked((DJH)(-9));
        }

        public UAC Device
        {
            get
            {
                return device;
            }
        }

        public QJH Category
        {
            get
            {
                return AQ.Category;
            }
        }

        public DJH XC
        {
            get
            {
                return flags;
            }
        }

        public bool IsSystem
        {
            get
            {
                return AQ.IsSystem;
            }
        }

        public FBC IT
        {
            get
            {
                return items;
            }
        }

        FOH DOH.IT
        {
            get
            {
                return items;
            }
        }

        object DNH.WC
        {
            get
            {
                return AQ.Id;
            }
        }

        public int Index
        {
            get
            {
                return AQ.Index;
            }
        }

        public Guid WC
        {
            get
            {
                return Id;
            }
        }

        public Guid Id
        {
            get
            {
                return AQ.Id;
            }
        }

        public string Title
        {
            get
            {
                return AQ.Title;
            }
            // The new title is stored only when ADC.I on the old and new values returns true.
            // Otherwise the setter has no effect.
            set
            {
                if (ADC.I(Title, value))
                {
                    AQ.Title = value;
                }
            }
        }

        /// <summary>
        /// Same value as Title. BBC.UD matches folders on this.
        /// </summary>
        public string NC
        {
            get
            {
                return Title;
            }
        }

        /// <summary>
        /// Folders have no cover, so this is always Guid.Empty.
        /// </summary>
        public Guid HZ
        {
            get
            {
                return Guid.Empty;
            }
        }

        public class DBC : WVD
        {
            public int Index;
            public Guid Id;
            public string Title;
            public QJH Category;
            public bool IsSystem;

            public DBC()
            {
            }

            public DBC(int index, Guid id, string title, QJH category, bool isSystem)
            {
                Index = index;
                Id = id;
                Title = title;
                Category = category;
                IsSystem = isSystem;
            }
        }
    }

    class FBC : ZALRELIN.Device.DataItemList<HBC, BOH>, FOH
    {
        private EBC folder;

        public FBC(EBC folder)
        {
            this.folder = folder;
        }

        /// <summary>
        /// Base handling runs first, then GZ is called on the device's PS. PS must be a TVD, or the
        /// cast throws InvalidCastException.
        /// </summary>
        protected override void FL(BWD change)
        {
            base.FL(change);
            ((TVD)folder.Device.PS).GZ();
        }

        BOH FOH.UD(object id)
        {
            return UD((Guid)id);
        }

        public HBC UD(Guid id)
        {
            foreach (BOH item in this)
            {
                HBC media = EGC.I(item);
                if (media.Id == id)
                {
                    return media;
                }
            }
            return null;
        }

        /// <summary>
        /// Defaults to Video and passes one DateTime.Now reading as both added and modified, so the
        /// two arguments are equal.
        /// </summary>
        public BOH JB(string fileName)
        {
            DateTime now = DateTime.Now;
            return JB(fileName, ZALRELIN.Device.MediaType.Video, now, now);
        }

        public BOH JB(string fileName, ZALRELIN.Device.MediaType type, DateTime added, DateTime modified)
        {
            HBC media = new HBC(folder, fileName, type, added, modified);
            Add(media);
            return media;
        }

        void FOH.Clear()
        {
            Clear();
        }

        bool FOH.UL(BOH item)
        {
            return Remove(item);
        }

        void FOH.RemoveAt(int index)
        {
            RemoveAt(index);
        }

        BOH FOH.this[int index]
        {
            get { return base[index]; }
        }
    }

    class HBC : VVD<HBC.GBC>, BOH, RNH, AJH, YIH, XIH, WIH, XVD, YJK, DNH, ZIH, BJH
    {
        private EBC folder;
        private DJH flags;

        /// <summary>
        /// New entries start with flags 8. The index comes from folder.Device.HZ() and the Id is
        /// new.
        /// </summary>
        public HBC(EBC folder, string fileName, ZALRELIN.Device.MediaType type, DateTime added, DateTime modified)
        {
            this.folder = folder;
            flags = (DJH)8;
            int index = folder.Device.HZ();
            Guid id = Guid.NewGuid();
            AQ.EB(index, id, fileName, type, added, modified);
        }

        public HBC(EBC folder, GBC data) : base(data)
        {
            this.folder = folder;
            EnsureSize();
        }

        public HBC(UAC.TAC info, EBC folder)
        {
            TD(info);
            this.folder = folder;
        }

        /// <summary>
        /// Fills the record from device info. Extension loses its leading dot, so "clip.mp4" gives
        /// "mp4". MimeType is looked up from Extension, so that line must stay after the Extension
        /// line.
        /// </summary>
        internal void TD(UAC.TAC info)
        {
            AQ.Index = info.Index;
            AQ.AddedTime = info.AddedTime;
            AQ.Extension = Path.GetExtension(info.Z).TrimStart(new char[] { '.' });
            AQ.Title = info.Title;
            AQ.FileName = Path.GetFileName(info.Z);
            AQ.StoreMedium = (CJH)1;
            // An empty path leaves any FilePath already in the record unchanged.
            if (!string.IsNullOrEmpty(info.Z))
            {
                AQ.FilePath = info.Z;
            }
            AQ.MediaType = info.MediaType;
            AQ.Size = info.Size;
            AQ.MimeType = RUK.Z(AQ.Extension);
        }

        internal void TD(GBC data)
        {
            AQ = data;
            EnsureSize();
        }

        /// <summary>
        /// Only a negative Size is read from disk; 0 is kept as a real size. FilePath must then
        /// name a file: FileInfo throws for a null or empty path, and Length throws
        /// FileNotFoundException when the file is gone.
        /// </summary>
        void EnsureSize()
        {
            if (AQ.Size < 0L)
            {
                FileInfo file = new FileInfo(AQ.FilePath);
                if (file != null)
                {
                    AQ.Size = file.Length;
                }
            }
        }

        public MMK LB(DKK operation, object state)
        {
            return null;
        }

        private bool CanProceed(RLK operation, object state)
        {
            return true;
        }

        private void OnSaveCompleted(object sender, CKK e)
        {
            ClearChangeFlags();
        }

        /// <summary>
        /// (DJH)(-33) equals ~32, so only the 32 bit is cleared.
        /// </summary>
        private void OnThumbnailCompleted(object sender, CKK e)
        {
            flags &= unchecked((DJH)(-33));
        }

        public MMK WB(ZYJ target, BKK callback, object state)
        {
            return null;
        }

        public MMK YB(VYJ request, System.Drawing.Size size, BKK callback, object state)
        {
            return null;
        }

        public MMK XB(ZYJ target, BKK callback, object state)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The operation reads the file at NC and is started with FB before it is returned.
        /// </summary>
        public MMK EC(VYJ request, BKK callback, object state)
        {
            RLK operation = NYJ.I(new LYJ(NC), request, callback, state);
            operation.FB();
            return operation;
        }

        /// <summary>
        /// mode and options are not used; the file at NC is always opened read-only. File.Open
        /// throws if the file is missing, and the caller must dispose the stream.
        /// </summary>
        public Stream FC(PUK mode, FileOptions options)
        {
            return File.Open(NC, FileMode.Open, FileAccess.Read);
        }

        /// <summary>
        /// (DJH)(-25) equals ~24, so the 8 and 16 bits are cleared together: 24 becomes 0, and 56
        /// becomes 32.
        /// </summary>
        internal void ClearChangeFlags()
        {
            flags &= unchecked((DJH)(-25));
        }

        public EBC ParentFolder
        {
            get
            {
                return folder;
            }
        }

        /// <summary>
        /// Null when the entry has no folder.
        /// </summary>
        public UAC Device
        {
            get
            {
                if (folder != null)
                {
                    return folder.Device;
                }
                return null;
            }
        }

        object DNH.WC
        {
            get
            {
                return Id;
            }
        }

        public int Index
        {
            get
            {
                return AQ.Index;
            }
        }

        public Guid WC
        {
            get
            {
                return AQ.Id;
            }
        }

        public Guid Id
        {
            get
            {
                return AQ.Id;
            }
        }

        public string GC
        {
            get
            {
                return AQ.Title;
            }
            set
            {
                AQ.Title = value;
            }
        }

        public string JC
        {
            get
            {
                return AQ.FileName;
            }
        }

        public string LC
        {
            get
            {
                return AQ.Extension;
            }
        }

        public string NC
        {
            get
            {
                return AQ.FilePath;
            }
            set
            {
                AQ.FilePath = value;
            }
        }

        public long SC
        {
            get
            {
                return AQ.Size;
            }
            set
            {
                AQ.Size = value;
            }
        }

        public DateTime PC
        {
            get
            {
                return AQ.AddedTime;
            }
            set
            {
                AQ.AddedTime = value;
            }
        }

        public DateTime BD
        {
            get
            {
                return AQ.ModifiedTime;
            }
            set
            {
                AQ.ModifiedTime = value;
            }
        }

        public double BM
        {
            get
            {
                return AQ.Longitude;
            }
            set
            {
                AQ.Longitude = value;
            }
        }

        public double CM
        {
            get
            {
                return AQ.Latitude;
            }
            set
            {
                AQ.Latitude = value;
            }
        }

        public int HZ
        {
            get
            {
                return AQ.ThumbnailId;
            }
        }

        public ZALRELIN.Device.PhotoOrientation AM
        {
            get
            {
                return AQ.Orientation;
            }
        }

        /// <summary>
        /// Needs a parent folder; with none, this throws NullReferenceException.
        /// </summary>
        public Guid CS
        {
            get
            {
                return ParentFolder.WC;
            }
        }

        public CJH CD
        {
            get
            {
                return AQ.StoreMedium;
            }
        }

        public ZALRELIN.Device.MediaType AD
        {
            get
            {
                return AQ.MediaType;
            }
            set
            {
                AQ.MediaType = value;
            }
        }

        public string DD
        {
            get
            {
                return AQ.MimeType;
            }
        }

        public DJH XC
        {
            get
            {
                return flags;
            }
        }

        /// <summary>
        /// A photo in a Photos folder gives Photos, a photo elsewhere gives Picture, and every
        /// other type gives MyDocs. This reads folder, so a parent folder is required.
        /// </summary>
        public ZALRELIN.Device.MediaCategoryType TK
        {
            get
            {
                if (AD == ZALRELIN.Device.MediaType.Photo)
                {
                    if (folder.Category == QJH.Photos)
                    {
                        return ZALRELIN.Device.MediaCategoryType.Photos;
                    }
                    return ZALRELIN.Device.MediaCategoryType.Picture;
                }
                return ZALRELIN.Device.MediaCategoryType.MyDocs;
            }
        }

        public System.Drawing.Size SK
        {
            get
            {
                return AQ.Dimensions;
            }
            set
            {
                AQ.Dimensions = value;
            }
        }

        public double RK
        {
            get
            {
                return AQ.Duration;
            }
        }

        public string UK
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }

        public string VK
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }

        public string WK
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }

        public int XK
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// Defaults for a new record: ThumbnailId -1, StoreMedium External, MediaType Video, and an
        /// empty MimeType.
        /// </summary>
        public class GBC : WVD
        {
            public int Index;
            public Guid Id;
            public string Title;
            public string FileName;
            public string Extension;
            public string FilePath;
            public long Size;
            public DateTime AddedTime;
            public DateTime ModifiedTime;
            public double Latitude;
            public double Longitude;
            public double Duration;
            public System.Drawing.Size Dimensions;
            public ZALRELIN.Device.PhotoOrientation Orientation;
            public CJH StoreMedium = CJH.External;
            public ZALRELIN.Device.MediaType MediaType = ZALRELIN.Device.MediaType.Video;
            public string MimeType = string.Empty;
            public int ThumbnailId = -1;

            /// <summary>
            /// Coordinates start at positive infinity rather than 0, so an unset position cannot be
            /// taken for 0,0.
            /// </summary>
            public GBC()
            {
                Latitude = double.PositiveInfinity;
                Longitude = double.PositiveInfinity;
            }

            /// <summary>
            /// fileName first passes through YTK.I with '_'. If that yields "IMG_01.jpg", the
            /// result is Title "IMG_01", FileName "IMG_01.jpg", Extension "jpg" and an empty
            /// FilePath. When it yields null or empty, those four fields keep their previous
            /// values.
            /// </summary>
            public void EB(int index, Guid id, string fileName, ZALRELIN.Device.MediaType type, DateTime added, DateTime modified)
            {
                fileName = YTK.I(fileName, '_');
                if (!string.IsNullOrEmpty(fileName))
                {
                    Title = Path.GetFileNameWithoutExtension(fileName);
                    FileName = Path.GetFileName(fileName);
                    Extension = Path.GetExtension(fileName).TrimStart(new char[] { '.' });
                    FilePath = string.Empty;
                }
                Index = index;
                Id = id;
                MediaType = type;
                AddedTime = added;
                ModifiedTime = modified;
                // Coordinates are reset here too, so reusing a record drops any earlier position.
                Latitude = double.PositiveInfinity;
                Longitude = double.PositiveInfinity;
            }
        }
    }
}
