using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Syromex.iTunes;
using System.Text;

namespace A {

    /// <summary>
    /// One track record. Numeric fields sit at fixed byte offsets in block.FB and are read and
    /// written in the record's own byte order. Text tags are kept separately through strings.
    /// </summary>
    public class TrackItem : JTG
    {
        private LUG block;
        private MTG strings;
        /// <summary>
        /// AlbumId, ArtistId and ArtworkCachePath all need this set. The two id setters throw when
        /// it is null.
        /// </summary>
        internal LibraryDatabase library;
        private bool modified;
        /// <summary>
        /// Wraps an existing record. Chaining to this(endian) sets the byte order before Id or any
        /// other field is read.
        /// </summary>
        internal TrackItem(GUG parent, GTG endian, int index)
            : this(endian)
        {
            this.block = LibraryDatabase.GetContent(parent, SVG.I(1715));
            this.strings = new MTG(this.block, endian);
            GUG c = null;
            foreach (object child in this.block.Childs)
            {
                c = WVG.I(child);
                PUG.CheckHohm(string.Format(SVG.I(2712), this.Id, this.Title), c, endian);
            }
        }
        private GTG endian = GTG.Z;
        private TrackItem(GTG endian)
        {
            this.endian = endian;
        }
        /// <summary>
        /// Builds a fresh record of the given length. The url goes into both the FeedURL tag and
        /// the Location tag.
        /// </summary>
        internal TrackItem(int id, ulong persistentId, string title, GTG endian, string path, string url, int field616, int length)
            : this(endian)
        {
            byte[] bytes = UVG.I(length);
            this.block = new LUG(SVG.I(1715), bytes);
            this.strings = new MTG(this.block, endian);
            this.Id = id;
            this.PersistentId = persistentId;
            this.Field616 = field616;
            this.Title = title;
            SetString(IVG.CC, url);
            SetString(IVG.FB, url);
            this.Flag8 = true;
        }
        /// <summary>
        /// Builds a fresh file track. Both Date20 and Date108 are stamped with the current time.
        /// </summary>
        internal TrackItem(int id, ulong persistentId, string title, GTG endian, string path, int field24, int field28, short short44, int field48, short short40, int field616, int length)
            : this(endian)
        {
            byte[] bytes = UVG.I(length);
            this.block = new LUG(SVG.I(1715), bytes);
            this.strings = new MTG(this.block, endian);
            this.Id = id;
            this.Field616 = field616;
            this.PersistentId = persistentId;
            this.Title = title;
            this.FilePath = path;
            this.Date20 = DateTime.Now;
            this.Date108 = DateTime.Now;
            this.Field24 = field24;
            this.Field28 = field28;
            this.Short44 = short44;
            this.Field48 = field48;
            this.Short40 = short40;
            this.Flag8 = true;
            string extensions = string.Empty;
            // Any failure while deriving the type from the extension leaves FileType set from an
            // empty string.
            try
            {
                // The leading dots are trimmed and the rest upper-cased, so "song.mp3" yields
                // "MP3" before it is combined.
                string text = Path.GetExtension(path);
                char[] chars = IYG.I(1);
                chars[0] = '.';
                extensions = BXG.I(text.TrimStart(chars).ToUpper(), SVG.I(1814));
            }
            catch
            {
            }
            this.FileType = extensions;
        }
        public void MarkModified()
        {
            this.modified = true;
        }
        /// <summary>
        /// The MemoryStream wraps the existing array and cannot grow. A write that runs past the
        /// block's end throws, and the block keeps its size. On success FB is replaced by a copy.
        /// </summary>
        public void WriteBytes(int position, byte[] buffer, int offset, int count)
        {
            MemoryStream stream = new MemoryStream(this.block.Data);
            try
            {
                stream.Position = position;
                stream.Write(buffer, offset, count);
                this.block.Data = stream.ToArray();
            }
            finally
            {
                if (stream != null)
                {
                    ((IDisposable)stream).Dispose();
                }
            }
        }
        public void ReadBytes(int position, byte[] buffer, int offset, int count)
        {
            MemoryStream stream = new MemoryStream(this.block.Data);
            try
            {
                stream.Position = position;
                int smaple = stream.Read(buffer, offset, count);
            }
            finally
            {
                if (stream != null)
                {
                    ((IDisposable)stream).Dispose();
                }
            }
        }

        /// <summary>
        /// Every tag accessor goes through ToKind, so an IVG value with no mapping throws
        /// NotSupportedException.
        /// </summary>
        public string GetString(IVG field)
        {
            return this.strings.en(ToKind(field));
        }

        public bool TryGetString(IVG field, out string value)
        {
            return this.strings.BB(ToKind(field), out value);
        }

        public void SetString(IVG field, string value)
        {
            this.strings.CB(ToKind(field), value);
        }

        public bool HasString(IVG field)
        {
            return this.strings.eo(ToKind(field));
        }

        public IEnumerator GetStringEnumerator()
        {
            return this.strings.GetEnumerator();
        }

        /// <summary>
        /// Maps the public field enum onto the stored tag kind. The mapping is one-to-one, and any
        /// value not listed throws.
        /// </summary>
        private HohmKind ToKind(IVG field)
        {
            HohmKind ans;
            switch (field)
            {
                case IVG.I:
                    ans = HohmKind.MediaTitle;
                    break;

                case IVG.Z:
                    ans = HohmKind.Album;
                    break;

                case IVG.AB:
                    ans = HohmKind.Artist;
                    break;

                case IVG.BB:
                    ans = HohmKind.Genre;
                    break;

                case IVG.CB:
                    ans = HohmKind.Kind;
                    break;

                case IVG.DB:
                    ans = HohmKind.Comments;
                    break;

                case IVG.EB:
                    ans = HohmKind.Category;
                    break;

                case IVG.FB:
                    ans = HohmKind.Location;
                    break;

                case IVG.GB:
                    ans = HohmKind.Composer;
                    break;

                case IVG.HB:
                    ans = HohmKind.Path;
                    break;

                case IVG.IB:
                    ans = HohmKind.Grouping;
                    break;

                case IVG.JB:
                    ans = HohmKind.Description;
                    break;

                case IVG.KB:
                    ans = HohmKind.DownloadURL;
                    break;

                case IVG.LB:
                    ans = HohmKind.iTunesSummary;
                    break;

                case IVG.MB:
                    ans = HohmKind.iTunesPodcastKeywords;
                    break;

                case IVG.NB:
                    ans = HohmKind.Series;
                    break;

                case IVG.OB:
                    ans = HohmKind.Episode;
                    break;

                case IVG.PB:
                    ans = HohmKind.AlbumArtist;
                    break;

                case IVG.QB:
                    ans = HohmKind.ContentRating;
                    break;

                case IVG.RB:
                    ans = HohmKind.AssetInfo;
                    break;

                case IVG.SB:
                    ans = HohmKind.SortName;
                    break;

                case IVG.TB:
                    ans = HohmKind.SortAlbum;
                    break;

                case IVG.UB:
                    ans = HohmKind.SortArtist;
                    break;

                case IVG.VB:
                    ans = HohmKind.SortAlbumArtist;
                    break;

                case IVG.WB:
                    ans = HohmKind.Copyright;
                    break;

                case IVG.XB:
                    ans = HohmKind.VersionName;
                    break;

                case IVG.YB:
                    ans = HohmKind.PackageName;
                    break;

                case IVG.ZB:
                    ans = HohmKind.SortComposer;
                    break;

                case IVG.AC:
                    ans = HohmKind.SortSeries;
                    break;

                case IVG.CC:
                    ans = HohmKind.FeedURL;
                    break;

                case IVG.EC:
                    ans = HohmKind.Flavor;
                    break;

                case IVG.FC:
                    ans = HohmKind.CloudArtworkToken;
                    break;

                case IVG.GC:
                    ans = HohmKind.ReDownloadParams;
                    break;

                case IVG.HC:
                    ans = HohmKind.Acount;
                    break;

                case IVG.IC:
                    ans = HohmKind.AlbumFeedURL;
                    break;

                case IVG.JC:
                    ans = HohmKind.PodcastUnknown1;
                    break;

                default:
                    throw new NotSupportedException();
            }
            return ans;
        }
        #region Static interface
        /// <summary>
        /// The second constant is added only when the trimmed path does not already start with it,
        /// so it appears exactly once. The untrimmed path is what gets appended.
        /// </summary>
        public static string ToFileUrl(string path)
        {
            string result;
            string prefix = SVG.I(2411);
            if (path.Trim().StartsWith(SVG.I(2444)))
            {
                result = BXG.I(prefix, path);
            }
            else
            {
                result = HYG.I(prefix, SVG.I(2444), path);
            }
            return result;
        }
        #endregion

        #region probert
        public int Field0
        {
            get
            {
                return HTG.ef(this.block.Data, 0, this.endian);
            }
            private set
            {
                ITG.I(this.block.Data, 0, value, this.endian);
            }
        }
        public int Id
        {
            get
            {
                return HTG.ef(this.block.Data, 4, this.endian);
            }
            private set
            {
                ITG.I(this.block.Data, 4, value, this.endian);
            }
        }
        /// <summary>
        /// Any positive 32-bit value reads as true; zero or a negative value reads as false. The
        /// setter always writes 1 or 0.
        /// </summary>
        public bool Flag8
        {
            get
            {
                return HTG.ef(this.block.Data, 8, this.endian) > 0;
            }
            private set
            {
                ITG.I(this.block.Data, 8, (value ? 1 : 0), this.endian);
            }
        }
        internal int Field12
        {
            get
            {
                return HTG.ef(this.block.Data, 12, this.endian);
            }
            private set
            {
                ITG.I(this.block.Data, 12, value, this.endian);
            }
        }
        /// <summary>
        /// Read-only: four ASCII bytes at offset 16.
        /// </summary>
        public string Tag16
        {
            get
            {
                return Encoding.ASCII.GetString(this.block.Data, 16, 4);
            }
        }
        public DateTime Date20
        {
            get
            {
                return RecordHelper.ReadLocalDate(this.block.Data, 20, this.endian);
            }
            set
            {
                RecordHelper.WriteLocalDate(this.block.Data, 20, value, this.endian);
            }
        }
        public int Field24
        {
            get
            {
                return HTG.ef(this.block.Data, 24, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 24, value, this.endian);
            }
        }
        public int Field28
        {
            get
            {
                return HTG.ef(this.block.Data, 28, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 28, value, this.endian);
            }
        }
        public int Field32
        {
            get
            {
                return HTG.ef(this.block.Data, 32, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 32, value, this.endian);
            }
        }
        public int Field36
        {
            get
            {
                return HTG.ef(this.block.Data, 36, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 36, value, this.endian);
            }
        }
        /// <summary>
        /// Shares offset 40 with Short40. Both properties read and write the same two bytes.
        /// </summary>
        internal short Field40
        {
            get
            {
                return HTG.ee(this.block.Data, 40, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 40, value, this.endian);
            }
        }
        public short Short40
        {
            get
            {
                return HTG.ee(this.block.Data, 40, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 40, value, this.endian);
            }
        }
        public short Short44
        {
            get
            {
                return HTG.ee(this.block.Data, 44, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 44, value, this.endian);
            }
        }
        internal short Field46
        {
            get
            {
                return HTG.ee(this.block.Data, 46, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 46, value, this.endian);
            }
        }
        public int Field48
        {
            get
            {
                return HTG.ef(this.block.Data, 48, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 48, value, this.endian);
            }
        }
        public int Field52
        {
            get
            {
                return HTG.ef(this.block.Data, 52, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 52, value, this.endian);
            }
        }
        internal int Field56
        {
            get
            {
                return HTG.ef(this.block.Data, 56, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 56, value, this.endian);
            }
        }
        internal int Field60
        {
            get
            {
                return HTG.ef(this.block.Data, 60, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 60, value, this.endian);
            }
        }
        public int Field64
        {
            get
            {
                return HTG.ef(this.block.Data, 64, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 64, value, this.endian);
            }
        }
        internal short Field68
        {
            get
            {
                return HTG.ee(this.block.Data, 68, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 68, value, this.endian);
            }
        }
        /// <summary>
        /// Read as an unsigned 16-bit value, so any nonzero value is true.
        /// </summary>
        public bool Flag70
        {
            get
            {
                return HTG.ei(this.block.Data, 70, this.endian) > 0;
            }
            set
            {
                ITG.I(this.block.Data, 70, (ushort)(value ? 1 : 0), this.endian);
            }
        }
        internal int Field72
        {
            get
            {
                return HTG.ef(this.block.Data, 72, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 72, value, this.endian);
            }
        }
        internal int Field76
        {
            get
            {
                return HTG.ef(this.block.Data, 76, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 76, value, this.endian);
            }
        }
        internal int Field80
        {
            get
            {
                return HTG.ef(this.block.Data, 80, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 80, value, this.endian);
            }
        }
        public int Field84
        {
            get
            {
                return HTG.ef(this.block.Data, 84, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 84, value, this.endian);
            }
        }
        public DateTime Date88
        {
            get
            {
                return RecordHelper.ReadLocalDate(this.block.Data, 88, this.endian);
            }
            set
            {
                RecordHelper.WriteLocalDate(this.block.Data, 88, value, this.endian);
            }
        }
        public short Short92
        {
            get
            {
                return HTG.ee(this.block.Data, 92, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 92, value, this.endian);
            }
        }
        public short Short94
        {
            get
            {
                return HTG.ee(this.block.Data, 94, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 94, value, this.endian);
            }
        }
        public byte Byte96
        {
            get
            {
                return this.block.Data[96];
            }
            set
            {
                this.block.Data[96] = value;
            }
        }
        internal byte Field97
        {
            get
            {
                return this.block.Data[97];
            }
            set
            {
                this.block.Data[97] = value;
            }
        }
        internal short Field98
        {
            get
            {
                return HTG.ee(this.block.Data, 98, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 98, value, this.endian);
            }
        }
        internal int Field100
        {
            get
            {
                return HTG.ef(this.block.Data, 100, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 100, value, this.endian);
            }
        }
        internal int Field104
        {
            get
            {
                return HTG.ef(this.block.Data, 104, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 104, value, this.endian);
            }
        }
        public DateTime Date108
        {
            get
            {
                return RecordHelper.ReadLocalDate(this.block.Data, 108, this.endian);
            }
            set
            {
                RecordHelper.WriteLocalDate(this.block.Data, 108, value, this.endian);
            }
        }
        internal int Field112
        {
            get
            {
                return HTG.ef(this.block.Data, 112, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 112, value, this.endian);
            }
        }
        /// <summary>
        /// Equality and hashing rest on this text, so it must stay stable for a given PersistentId.
        /// </summary>
        public string PersistentIdHex
        {
            get
            {
                ulong hF = this.PersistentId;
                return hF.ToString(SVG.I(1830));
            }
        }
        /// <summary>
        /// Occupies eight bytes, offsets 116 to 123.
        /// </summary>
        public ulong PersistentId
        {
            get
            {
                return HTG.ek(this.block.Data, 116, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 116, value, this.endian);
            }
        }
        /// <summary>
        /// Used only when the block is longer than 308 bytes (156 + 152). With 308 bytes or fewer
        /// the getter returns 0 and the setter does nothing.
        /// </summary>
        public ulong Long300
        {
            get
            {
                long extra = this.block.Data.LongLength - 156L;
                if (extra > 152L)
                {
                    return HTG.ek(this.block.Data, 300, this.endian);
                }
                return 0UL;
            }
            set
            {
                long extra = this.block.Data.LongLength - 156L;
                if (extra > 152L)
                {
                    ITG.I(this.block.Data, 300, value, this.endian);
                }
            }
        }
        /// <summary>
        /// The type is stored as a 32-bit code at offset 128, not as a text tag, and is converted
        /// back to ASCII on read.
        /// </summary>
        public string FileType
        {
            get
            {
                int length = HTG.ef(this.block.Data, 128, this.endian);
                string text = Encoding.ASCII.GetString(OVG.fm(length));
                return text;
            }
            // The code is built from the ASCII bytes of the text starting at index 0.
            private set
            {
                byte[] bytes = Encoding.ASCII.GetBytes(value);
                int code = OVG.I(bytes, 0);
                ITG.I(this.block.Data, 128, code, this.endian);
            }
        }
        internal int Field132
        {
            get
            {
                return HTG.ef(this.block.Data, 132, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 132, value, this.endian);
            }
        }
        internal int Field136
        {
            get
            {
                return HTG.ef(this.block.Data, 136, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 136, value, this.endian);
            }
        }
        internal int Field140
        {
            get
            {
                return HTG.ef(this.block.Data, 140, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 140, value, this.endian);
            }
        }
        public DateTime Date144
        {
            get
            {
                return RecordHelper.ReadUtcDate(this.block.Data, 144, this.endian);
            }
            set
            {
                RecordHelper.WriteUtcDate(this.block.Data, 144, value, this.endian);
            }
        }
        public DateTime Date148
        {
            get
            {
                return RecordHelper.ReadUtcDate(this.block.Data, 148, this.endian);
            }
            set
            {
                RecordHelper.WriteUtcDate(this.block.Data, 148, value, this.endian);
            }
        }
        public ushort Field152
        {
            get
            {
                return HTG.ei(this.block.Data, 152, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 152, value, this.endian);
            }
        }
        public string Data154
        {
            get
            {
                return this.ReadHex(154, 50);
            }
            set
            {
                this.WriteHex(154, 50, value);
            }
        }
        public int Field204
        {
            get
            {
                return HTG.ef(this.block.Data, 204, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 204, value, this.endian);
            }
        }
        /// <summary>
        /// The setter writes the id and then copies the album's Name, Artist and AlbumArtist into
        /// this track's tags.
        /// </summary>
        public int AlbumId
        {
            get
            {
                return HTG.ef(this.block.Data, 208, this.endian);
            }
            set
            {
                // The id is written before the checks, so it stays changed even when either
                // exception below is thrown.
                ITG.I(this.block.Data, 208, value, this.endian);
                if (this.library == null)
                {
                    throw new InvalidOperationException(SVG.I(2447));
                }
                AlbumItem childObject = this.library.Albums.FindAlbum(value);
                if (childObject == null)
                {
                    throw new InvalidOperationException(SVG.I(2508));
                }
                this.Album = childObject.Name;
                this.Artist = childObject.Artist;
                this.AlbumArtist = childObject.AlbumArtist;
            }
        }
        public string Data212
        {
            get
            {
                return this.ReadHex(212, 44);
            }
            set
            {
                this.WriteHex(212, 44, value);
            }
        }
        public int Field256
        {
            get
            {
                return HTG.ef(this.block.Data, 256, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 256, value, this.endian);
            }
        }
        public int Field260
        {
            get
            {
                return HTG.ef(this.block.Data, 260, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 260, value, this.endian);
            }
        }
        internal int Field264
        {
            get
            {
                return HTG.ef(this.block.Data, 264, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 264, value, this.endian);
            }
        }
        public int Field268
        {
            get
            {
                return HTG.ef(this.block.Data, 268, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 268, value, this.endian);
            }
        }
        public DateTime Date272
        {
            get
            {
                return RecordHelper.ReadLocalDate(this.block.Data, 272, this.endian);
            }
            set
            {
                RecordHelper.WriteLocalDate(this.block.Data, 272, value, this.endian);
            }
        }
        public string Data276
        {
            get
            {
                return this.ReadHex(276, 192);
            }
            set
            {
                this.WriteHex(276, 192, value);
            }
        }
        /// <summary>
        /// Like AlbumId, except only Artist is copied from the artist record.
        /// </summary>
        public int ArtistId
        {
            get
            {
                return HTG.ef(this.block.Data, 468, this.endian);
            }
            set
            {
                // The id is written first and stays written if the lookup fails.
                ITG.I(this.block.Data, 468, value, this.endian);
                if (this.library == null)
                {
                    throw new InvalidOperationException(SVG.I(2447));
                }
                ArtistItem childObject = this.library.Artists.FindArtist(value);
                if (childObject == null)
                {
                    throw new InvalidOperationException(SVG.I(2508));
                }
                this.Artist = childObject.Name;
            }
        }
        public string Data472
        {
            get
            {
                return this.ReadHex(472, 144);
            }
            set
            {
                this.WriteHex(472, 144, value);
            }
        }
        public int Field616
        {
            get
            {
                return HTG.ef(this.block.Data, 616, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 616, value, this.endian);
            }
        }
        /// <summary>
        /// Its size follows the block: a 700-byte block gives 80 bytes, counted from offset 620 to
        /// the end.
        /// </summary>
        public string Data620
        {
            get
            {
                return this.ReadHex(620, (int)this.block.Data.Length - 620);
            }
            set
            {
                this.WriteHex(620, (int)this.block.Data.Length - 620, value);
            }
        }
        public int BlockLength
        {
            get
            {
                return (int)this.block.Data.Length;
            }
        }
        private string ReadHex(int offset, int count)
        {
            return OVG.I(this.block.Data, offset, count);
        }
        /// <summary>
        /// The decoded value must be exactly count bytes long. Otherwise the call throws and
        /// nothing is copied.
        /// </summary>
        private void WriteHex(int offset, int count, string value)
        {
            byte[] bytes = OVG.Z(value);
            if ((long)bytes.Length != (long)count)
            {
                throw new InvalidOperationException();
            }
            Array.Copy(bytes, 0, this.block.Data, offset, count);
        }
        public string Title
        {
            get
            {
                return this.strings.en(ToKind(IVG.I));
            }
            set
            {
                this.strings.CB(ToKind(IVG.I), value);
            }
        }
        public string Album
        {
            get
            {
                return this.strings.en(ToKind(IVG.Z));
            }
            set
            {
                this.strings.CB(ToKind(IVG.Z), value);
            }
        }
        public string Artist
        {
            get
            {
                return this.strings.en(ToKind(IVG.AB));
            }
            set
            {
                this.strings.CB(ToKind(IVG.AB), value);
            }
        }
        public string AlbumArtist
        {
            get
            {
                return this.strings.en(ToKind(IVG.PB));
            }
            private set
            {
                this.strings.CB(ToKind(IVG.PB), value);
            }
        }
        public string Genre
        {
            get
            {
                return this.strings.en(ToKind(IVG.BB));
            }
            set
            {
                this.strings.CB(ToKind(IVG.BB), value);
            }
        }
        public string FilePath
        {
            get
            {
                return this.strings.en(ToKind(IVG.HB));
            }
            // A null or empty path is ignored. Any other path also rewrites Location as the file
            // URL, which keeps the two tags in step.
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this.strings.CB(ToKind(IVG.HB), value);
                    this.strings.CB(ToKind(IVG.FB), ToFileUrl(value));
                }
            }
        }
        public string Composer
        {
            get
            {
                return this.strings.en(ToKind(IVG.GB));
            }
            set
            {
                this.strings.CB(ToKind(IVG.GB), value);
            }
        }
        public string Series
        {
            get
            {
                return this.strings.en(ToKind(IVG.NB));
            }
            set
            {
                this.strings.CB(ToKind(IVG.NB), value);
            }
        }
        public string Grouping
        {
            get
            {
                return this.strings.en(ToKind(IVG.IB));
            }
            set
            {
                this.strings.CB(ToKind(IVG.IB), value);
            }
        }
        public string Episode
        {
            get
            {
                return this.strings.en(ToKind(IVG.OB));
            }
            set
            {
                this.strings.CB(ToKind(IVG.OB), value);
            }
        }
        public GUG Block
        {
            get
            {
                return this.block;
            }
        }
        public MTG Strings
        {
            get
            {
                return this.strings;
            }
        }
        /// <summary>
        /// Returns an empty string when the library's cp is empty or the hex id is empty. Otherwise
        /// it builds a '/'-separated path under the directory of the library's ch file.
        /// </summary>
        public string ArtworkCachePath
        {
            get
            {
                string cp = this.library.PersistentId;
                if (string.IsNullOrEmpty(cp))
                {
                    return string.Empty;
                }
                if (string.IsNullOrEmpty(this.PersistentIdHex))
                {
                    return string.Empty;
                }
                StringBuilder stringBuilder = new StringBuilder();
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(this.library.SourceName);
                stringBuilder.Append(fileInfo.Directory);
                stringBuilder.Append('/');
                stringBuilder.Append(SVG.I(2571));
                stringBuilder.Append('/');
                stringBuilder.Append(SVG.I(2598));
                stringBuilder.Append('/');
                // BitConverter gives machine byte order. When endian is GTG.I the array is
                // reversed, which changes which end of the id bytes[6] and bytes[7] come from.
                byte[] bytes = BitConverter.GetBytes(this.PersistentId);
                if (this.endian == GTG.I)
                {
                    Array.Reverse(bytes);
                }
                stringBuilder.Append(cp);
                stringBuilder.Append('/');
                // The three folder levels are nibbles of the id. If bytes[7] is 0xA3 and bytes[6]
                // is 0x5C, the values formatted are 3, 10 and 12.
                stringBuilder.Append(string.Format(SVG.I(2609), bytes[7] & 15));
                stringBuilder.Append('/');
                stringBuilder.Append(string.Format(SVG.I(2609), bytes[7] >> 4 & 15));
                stringBuilder.Append('/');
                stringBuilder.Append(string.Format(SVG.I(2609), bytes[6] & 15));
                StringBuilder stringBuilder2 = stringBuilder;
                string[] array = new string[4];
                array[0] = "/";
                array[1] = cp;
                array[2] = SVG.I(2622);
                array[3] = this.PersistentIdHex;
                stringBuilder2.Append(string.Concat(array));
                stringBuilder.Append(SVG.I(2625));
                return stringBuilder.ToString();
            }
        }
        public bool HasArtworkCache
        {
            get
            {
                return System.IO.File.Exists(this.ArtworkCachePath);
            }
        }
        /// <summary>
        /// Returns an empty list when there is no cache file. Any exception during reading is
        /// traced, and the images collected so far are returned.
        /// </summary>
        public List<byte[]> ArtworkImages
        {
            get
            {
                List<byte[]> list = new List<byte[]>();
                try
                {
                    string sB = this.ArtworkCachePath;
                    if (!File.Exists(sB))
                    {
                        return list;
                    }
                    using (FileStream stream = File.OpenRead(sB))
                    {
                        using (HTG reader = new HTG(stream, GTG.Z))
                        {
                            long remaining = stream.Length;
                            while (remaining > 0L)
                            {
                                // Each chunk starts with its total length followed by a tag. The
                                // skip below assumes these two together take 8 bytes.
                                int chunkLength = reader.ReadInt32();
                                string tag = OVG.I((BinaryReader)reader);
                                if (ZVG.I(tag, SVG.I(2636)))
                                {
                                    // The header length is counted from the start of the chunk,
                                    // and 12 bytes of it have already been read. For example, with
                                    // chunkLength 5000 and headerLength 64, the code skips 52
                                    // bytes and reads 4936.
                                    int headerLength = reader.ReadInt32();
                                    reader.BaseStream.Seek((long)(headerLength - 12), SeekOrigin.Current);
                                    byte[] data = UVG.I(chunkLength - headerLength);
                                    reader.Read(data, 0, data.Length);
                                    list.Add(data);
                                }
                                else
                                {
                                    reader.BaseStream.Seek((long)(chunkLength - 8), SeekOrigin.Current);
                                }
                                // The loop ends once the chunk lengths add up to the file length.
                                remaining -= chunkLength;
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                   System.Diagnostics.Trace.WriteLine(string.Format(SVG.I(2645), exception));
                }
                return list;
            }
        }

        /// <summary>
        /// Two tracks are equal when their PersistentIdHex values match. No other field is
        /// compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            TrackItem other = obj as TrackItem;
            if (other == null)
            {
                return false;
            }
            if (string.Equals(other.PersistentIdHex, this.PersistentIdHex))
            {
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return this.PersistentIdHex.GetHashCode();
        }
        #endregion
    }
}
