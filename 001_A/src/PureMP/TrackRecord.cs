namespace PureMP
{
    /// <summary>The numbers of a track record of the player's database (its header).</summary>
    internal struct TrackHeader
    {
        public long Id;
        public uint FileSize;
        public uint Duration;
        public bool Compilation;
        public bool Checked;
        public long TimeModified;
        public long TimeAdded;
        public uint LastPlayed;
        public uint ReleaseDate;
        public uint LastSkipped;
        public uint MediaType;
        public int MovieFlag;
        public uint Bitrate;
        public uint SampleRate;
        public uint TrackNumber;
        public uint TrackCount;
        public uint DiscCount;
        public uint DiscNumber;
        public int Rating;
        public uint PlayCount;
        public uint SkipCount;
        public uint Year;
        public long Bookmark;
        public uint BPM;
        public uint StartTime;
        public uint StopTime;
        public int SeasonNumber;
        public int EpisodeNumber;
    }

    /// <summary>
    /// A track record of the player's database: its header, its texts and its file's location (the
    /// folders separated by ':').
    /// </summary>
    internal class TrackRecord
    {
        public TrackHeader Header;
        public string Title;
        public string Location;
        public string Artist;
        public string Album;
        public string Genre;
        public string Composer;
        public string Comment;
        public string AlbumArtist;
        public string SortTitle;
        public string SortArtist;
        public string SortAlbum;
        public string SortAlbumArtist;
        public string SortComposer;
        public long Size;
    }

    /// <summary>What the database keeps of a playlist: whether it is the master playlist (every track), a podcast one, and its kind.</summary>
    internal struct PlaylistRecord
    {
        public int Master;
        public int Podcast;
        public int Kind;
    }

    internal enum ParseOptions
    {
        Default = 0,
    }
}
