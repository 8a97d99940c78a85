namespace PureMP
{
    using System;

    /// <summary>What a playlist of the player's database is: one of the user's, the podcasts', the courses' (iTunes U).</summary>
    internal enum PlaylistKind
    {
        Normal = 0,
        Podcasts = 1,
        ITunesU = 2,
    }

    /// <summary>
    /// A playlist of the player's database (IPlaylist, the library's CZF): its id, name, description,
    /// when it was made and changed, whether it is the master playlist, a smart one or locked, its
    /// tracks, its parent folder and its kind. The user may change it (GB) unless it is the master
    /// playlist or locked.
    /// </summary>
    internal class Playlist : A.CZF
    {
        public Playlist(long id, string name, string description, DateTime created, DateTime modified, bool master, bool smart, bool locked, long[] tracks, string parent, PlaylistKind kind)
        {
            this.Id = id;
            this.Name = name;
            this.Description = description;
            this.Created = created;
            this.Modified = modified;
            this.IsMaster = master;
            this.IsSmart = smart;
            this.IsLocked = locked;
            this.Tracks = tracks ?? new long[0];
            this.Parent = parent;
            this.Kind = kind;
        }

        public long Id { get; private set; }

        public string Name { get; set; }

        public string Description { get; private set; }

        public DateTime Created { get; private set; }

        public DateTime Modified { get; set; }

        public bool IsMaster { get; private set; }

        public bool IsSmart { get; private set; }

        public bool IsLocked { get; private set; }

        public long[] Tracks { get; set; }

        public string Parent { get; private set; }

        public PlaylistKind Kind { get; private set; }

        public long I
        {
            get { return this.Id; }
        }

        public bool GB
        {
            get { return !this.IsMaster && !this.IsLocked; }
        }
    }

    /// <summary>A playlist as it was read from the database; IsDirty when it was changed since (it is written again at the commit).</summary>
    internal class TagPlaylist : Playlist
    {
        public TagPlaylist(long id, string name, DateTime created, bool master, bool locked, long[] tracks, PlaylistKind kind)
            : base(id, name, string.Empty, created, created, master, false, locked, tracks, null, kind)
        {
        }

        public bool IsDirty { get; set; }
    }
}
