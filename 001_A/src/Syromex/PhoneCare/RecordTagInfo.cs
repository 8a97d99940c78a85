namespace Syromex.PhoneCare
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using Syromex.Multimedia.MetaTags;

    /// <summary>
    /// One track's record on the player. Sort names are kept in the inherited tag table, while ids,
    /// orders and location details are kept in fields here.
    /// </summary>
    internal class RecordTagInfo : TagInfo, ITagInfo
    {
        private EnumRecordLocation _RecordLocation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _BaseLocationId;
        public int ArtInUse;
        public int KeepLocalSetting;
        private int _LocationKindId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _GeniusId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _GenreId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _AlbumId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _TrackArtistId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _ComposerId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _TitleOrder;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _TrackArtistOrder;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _AlbumOrder;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _GenreOrder;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _ComposerOrder;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _AlbumArtistOrder;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _SeriesNameOrder;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _PhysicalOrder;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _AlbumArtistId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _RealAlbumArtistId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _VirtualAlbumArtist;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _VirtualArtist;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _VirtualSortAlbumArtist;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _VirtualSortArtist;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _VideWidth;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _VideoHeight;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _LocationKind;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _IsMovie;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Grouping;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Location;
        /// <summary>
        /// These lists hold upper-case entries with a leading dot, because MediaType compares them
        /// against the upper-cased result of Path.GetExtension.
        /// </summary>
        private List<string> _photoNameList = new List<string> { ".JPG" };
        private List<string> _videoExtList = new List<string> { ".M4A", ".AAC", ".MP3", ".AIF" };
        private List<string> _docList = new List<string> { ".PDF", ".PDB" };

        public RecordTagInfo()
        {
        }

        /// <summary>
        /// Kept in the shared tag table under TagField.SortName rather than in a field of this
        /// class. Reads go through GetTagValue.
        /// </summary>
        public string SortName
        {
            get
            {
                return GetTagValue(TagField.SortName);
            }
            set
            {
                TagValues[TagField.SortName] = value;
            }
        }

        public EnumRecordLocation RecordLocation
        {
            get
            {
                return _RecordLocation;
            }
            set
            {
                _RecordLocation = value;
            }
        }

        /// <summary>
        /// 0 for BASE and RECORD_BUTTON, and 1 for every other location.
        /// </summary>
        public int LocationValue
        {
            get
            {
                if (RecordLocation == EnumRecordLocation.BASE || RecordLocation == EnumRecordLocation.RECORD_BUTTON)
                    return 0;
                return 1;
            }
        }

        public int ValueOfLocation
        {
            get
            {
                // This is the raw underlying number of the enum, so renumbering EnumRecordLocation
                // changes this value.
                return (int)RecordLocation;
            }
        }

        public int MediaPodcastLocation
        {
            get
            {
                // 2 when IsPodcast is 0, and 1 for any other value, including negative ones.
                return IsPodcast == 0 ? 2 : 1;
            }
        }

        /// <summary>
        /// This is backed by _LocationKindId. The LocationKindId property further down uses
        /// _LocationKind, so setting one does not change the other.
        /// </summary>
        public int IsPodcast
        {
            get
            {
                return _LocationKindId;
            }
            set
            {
                _LocationKindId = value;
            }
        }

        public long GeniusId
        {
            get
            {
                return _GeniusId;
            }
            set
            {
                _GeniusId = value;
            }
        }

        public int GenreId
        {
            get
            {
                return _GenreId;
            }
            set
            {
                _GenreId = value;
            }
        }

        public long AlbumId
        {
            get
            {
                return _AlbumId;
            }
            set
            {
                _AlbumId = value;
            }
        }

        public int TrackArtistId
        {
            get
            {
                return _TrackArtistId;
            }
            set
            {
                _TrackArtistId = value;
            }
        }

        public int ComposerId
        {
            get
            {
                return _ComposerId;
            }
            set
            {
                _ComposerId = value;
            }
        }

        public int TitleOrder
        {
            get
            {
                return _TitleOrder;
            }
            set
            {
                _TitleOrder = value;
            }
        }

        public int TrackArtistOrder
        {
            get
            {
                return _TrackArtistOrder;
            }
            set
            {
                _TrackArtistOrder = value;
            }
        }

        public int AlbumOrder
        {
            get
            {
                return _AlbumOrder;
            }
            set
            {
                _AlbumOrder = value;
            }
        }

        public int GenreOrder
        {
            get
            {
                return _GenreOrder;
            }
            set
            {
                _GenreOrder = value;
            }
        }

        public int ComposerOrder
        {
            get
            {
                return _ComposerOrder;
            }
            set
            {
                _ComposerOrder = value;
            }
        }

        public int AlbumArtistOrder
        {
            get
            {
                return _AlbumArtistOrder;
            }
            set
            {
                _AlbumArtistOrder = value;
            }
        }

        public int SeriesNameOrder
        {
            get
            {
                return _SeriesNameOrder;
            }
            set
            {
                _SeriesNameOrder = value;
            }
        }

        public int PhysicalOrder
        {
            get
            {
                return _PhysicalOrder;
            }
            set
            {
                _PhysicalOrder = value;
            }
        }

        public long AlbumArtistId
        {
            get
            {
                return _AlbumArtistId;
            }
            set
            {
                _AlbumArtistId = value;
            }
        }

        public long RealAlbumArtistId
        {
            get
            {
                return _RealAlbumArtistId;
            }
            set
            {
                _RealAlbumArtistId = value;
            }
        }

        /// <summary>
        /// Like the other Sort* properties, this lives in the tag table. The Virtual* properties
        /// below are plain fields and are not linked to these entries.
        /// </summary>
        public string SortAlbumArtist
        {
            get
            {
                return GetTagValue(TagField.SortAlbumArtist);
            }
            set
            {
                TagValues[TagField.SortAlbumArtist] = value;
            }
        }

        public string SortAlbum
        {
            get
            {
                return GetTagValue(TagField.SortAlbum);
            }
            set
            {
                TagValues[TagField.SortAlbum] = value;
            }
        }

        public string VirtualAlbumArtist
        {
            get
            {
                return _VirtualAlbumArtist;
            }
            set
            {
                _VirtualAlbumArtist = value;
            }
        }

        public string VirtualArtist
        {
            get
            {
                return _VirtualArtist;
            }
            set
            {
                _VirtualArtist = value;
            }
        }

        public string VirtualSortAlbumArtist
        {
            get
            {
                return _VirtualSortAlbumArtist;
            }
            set
            {
                _VirtualSortAlbumArtist = value;
            }
        }

        public string VirtualSortArtist
        {
            get
            {
                return _VirtualSortArtist;
            }
            set
            {
                _VirtualSortArtist = value;
            }
        }

        public string SortArtist
        {
            get
            {
                return GetTagValue(TagField.SortArtist);
            }
            set
            {
                TagValues[TagField.SortArtist] = value;
            }
        }

        public string SortComposer
        {
            get
            {
                return GetTagValue(TagField.SortComposer);
            }
            set
            {
                TagValues[TagField.SortComposer] = value;
            }
        }

        public int MediaType
        {
            get
            {
                string extension = Path.GetExtension(FileName).ToUpper().Trim();
                // The extension is upper-cased and trimmed before lookup, so ".jpg" and " .Jpg"
                // both match ".JPG". A null FileName throws here because Path.GetExtension returns
                // null for null.
                if (_photoNameList.Contains(extension))
                    return 301;
                if (_videoExtList.Contains(extension))
                    return 502;
                if (_docList.Contains(extension))
                    return 701;
                // Any extension in none of the lists, including a file with no extension, gets
                // 301, the same value as a photo.
                return 301;
            }
        }

        public long FileReplayGain
        {
            get
            {
                // Truncates toward zero after dividing by 1000.0. For example, VolumeLevel 50 and
                // TotalTime 200000 give 10000.
                return (long)(VolumeLevel * TotalTime / 1000.0);
            }
        }

        public int VideWidth
        {
            get
            {
                return _VideWidth;
            }
            set
            {
                _VideWidth = value;
            }
        }

        public int VideoHeight
        {
            get
            {
                return _VideoHeight;
            }
            set
            {
                _VideoHeight = value;
            }
        }

        public long FileVolumeLevel
        {
            get
            {
                // Computed again on every read from the extension of FileName alone. The file's
                // contents are never read, so two files with the same extension always give the
                // same value.
                return GetVolumeInfo.GetFileHeaderFeature(FileName);
            }
        }

        public int LocationKindId
        {
            get
            {
                return _LocationKind;
            }
            set
            {
                _LocationKind = value;
            }
        }

        public bool IsMovie
        {
            get
            {
                return _IsMovie;
            }
            set
            {
                _IsMovie = value;
            }
        }

        public string Grouping
        {
            get
            {
                return _Grouping;
            }
            set
            {
                _Grouping = value;
            }
        }

        public int BaseLocationId
        {
            get
            {
                return _BaseLocationId;
            }
            set
            {
                _BaseLocationId = value;
            }
        }

        public string Location
        {
            get
            {
                return _Location;
            }
            set
            {
                _Location = value;
            }
        }
    }
}
