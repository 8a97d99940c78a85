namespace PureMP
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Syromex.Multimedia.MetaTags;
    using Syromex.PhoneCare;

    /// <summary>
    /// A track of the player's database as the device and the tag reader fill it: one record under
    /// three sets of names, the database's (Name, Artist, FilePath...), the track record's it extends
    /// (RecordTagInfo: sort names, virtual artists, location) and the library's (the tag reader VXF
    /// fills it as its WXF, the library reads it as an AZF). Where the names part: GZ is the size to
    /// the library (AZF) and the album artist's sort name to the tag reader, RK the length in whole
    /// milliseconds to the one and in fractions to the other, HZ the feed a podcast came from to the
    /// one and the artist's sort name to the other. MediaType is the database's code for the kind.
    /// </summary>
    internal class TagMedia : RecordTagInfo, A.AZF
    {
        private readonly Dictionary<TagField, string> extras;
        private long fileSize;

        public TagMedia()
        {
            this.extras = this.TagValues;
        }

        public long Id { get; set; }

        public string Name { get; set; }

        public string FilePath { get; set; }

        public string Artist { get; set; }

        public string Album { get; set; }

        public string AlbumArtist { get; set; }

        public string Genre { get; set; }

        public string Composer { get; set; }

        public string Comment { get; set; }

        public string Description { get; set; }

        public string FeedUrl { get; set; }

        public int Duration { get; set; }

        public bool Compilation { get; set; }

        public bool Checked { get; set; }

        public DateTime DateModified { get; set; }

        public DateTime DateAdded { get; set; }

        public DateTime LastPlayed { get; set; }

        public DateTime ReleaseDate { get; set; }

        public DateTime PurchaseDate { get; set; }

        public DateTime LastSkipped { get; set; }

        public DateTime Bookmark { get; set; }

        public A.XYF MediaKind { get; set; }

        public A.YYF MediaClass { get; set; }

        public new int MediaType { get; set; }

        public int Bitrate { get; set; }

        public int SampleRate { get; set; }

        public int TrackNumber { get; set; }

        public int TrackCount { get; set; }

        public int DiscCount { get; set; }

        public int DiscNumber { get; set; }

        public int Rating { get; set; }

        public int PlayCount { get; set; }

        public int SkipCount { get; set; }

        public int Year { get; set; }

        public int BPM { get; set; }

        public int StartTime { get; set; }

        public int StopTime { get; set; }

        public int SeasonNumber { get; set; }

        public int EpisodeNumber { get; set; }

        public Size VideoSize { get; set; }

        public Dictionary<TagField, string> Extras
        {
            get { return this.extras; }
        }

        /// <summary>The track's place in the database.</summary>
        public int Index { get; set; }

        public long ArtworkId { get; set; }

        public int ArtworkSize { get; set; }

        long A.AZF.FileSize
        {
            get { return this.fileSize; }
            set { this.fileSize = value; }
        }

        // The library's names (VXF fills them, the library reads them).

        public long WC
        {
            get { return this.Id; }
            set { this.Id = value; }
        }

        public string GE
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        public string NC
        {
            get { return this.FilePath; }
            set { this.FilePath = value; }
        }

        public A.XYF TK
        {
            get { return this.MediaKind; }
            set { this.MediaKind = value; }
        }

        public A.YYF AD
        {
            get { return this.MediaClass; }
            set { this.MediaClass = value; }
        }

        public string VK
        {
            get { return this.Album; }
            set { this.Album = value; }
        }

        public string IZ
        {
            get { return this.SortAlbum; }
            set { this.SortAlbum = value; }
        }

        public string UK
        {
            get { return this.Artist; }
            set { this.Artist = value; }
        }

        public string HZ
        {
            get { return this.SortArtist; }
            set { this.SortArtist = value; }
        }

        public string MW
        {
            get { return this.AlbumArtist; }
            set { this.AlbumArtist = value; }
        }

        public string GZ
        {
            get { return this.SortAlbumArtist; }
            set { this.SortAlbumArtist = value; }
        }

        public string NW
        {
            get { return this.Composer; }
            set { this.Composer = value; }
        }

        public string JZ
        {
            get { return this.SortComposer; }
            set { this.SortComposer = value; }
        }

        public string WK
        {
            get { return this.Genre; }
            set { this.Genre = value; }
        }

        public string BQ
        {
            get { return this.Description; }
            set { this.Description = value; }
        }

        public int IW
        {
            get { return this.Bitrate; }
            set { this.Bitrate = value; }
        }

        public int FW
        {
            get { return this.SampleRate; }
            set { this.SampleRate = value; }
        }

        public int CW
        {
            get { return this.PlayCount; }
            set { this.PlayCount = value; }
        }

        public int QW
        {
            get { return this.DiscCount; }
            set { this.DiscCount = value; }
        }

        public int PW
        {
            get { return this.DiscNumber; }
            set { this.DiscNumber = value; }
        }

        public int KW
        {
            get { return this.TrackCount; }
            set { this.TrackCount = value; }
        }

        public int JW
        {
            get { return this.TrackNumber; }
            set { this.TrackNumber = value; }
        }

        public int XK
        {
            get { return this.Year; }
            set { this.Year = value; }
        }

        /// <summary>The length in milliseconds, as the tag reader measures it (fractions are dropped).</summary>
        public double RK
        {
            get { return this.Duration; }
            set { this.Duration = (int)value; }
        }

        public DateTime PC
        {
            get { return this.DateModified; }
            set { this.DateModified = value; }
        }

        public DateTime BD
        {
            get { return this.DateAdded; }
        }

        public DateTime ZV
        {
            get { return this.ReleaseDate; }
            set { this.ReleaseDate = value; }
        }

        public DateTime LW
        {
            get { return this.PurchaseDate; }
            set { this.PurchaseDate = value; }
        }

        public Size SK
        {
            get { return this.VideoSize; }
            set { this.VideoSize = value; }
        }

        long A.AZF.GZ
        {
            get { return this.fileSize; }
            set { this.fileSize = value; }
        }

        int A.AZF.RK
        {
            get { return this.Duration; }
            set { this.Duration = value; }
        }

        string A.AZF.HZ
        {
            set { this.FeedUrl = value; }
        }
    }
}
