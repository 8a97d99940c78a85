// Stands in for the player database engine, a COM object (TagDB, with the IMediaDatabase interface
// 001_A declares) that reads and writes a player's database file and does not exist here. It keeps
// the tracks and playlists in memory and reads and writes them in a plain text form of its own, one
// block per record: a line [track] or [playlist], then key=value lines, one per field (a track's
// fields are those of TrackRecord and its header: Id, Title, Artist, Album, Genre, Location with the
// folders separated by ':', Size, MediaType, Duration, Year...; a playlist has Id, Name, Master,
// Podcast, Kind, Created and Items, its track ids separated by commas). A field left out keeps its
// default. The calls of IMediaDatabase that the program's TDB makes work on these records; the others
// answer E_NOTIMPL, as a COM object answers for what it does not offer. It is compiled into the
// program, whose interface it implements.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace PureMP
{
    internal sealed class TagDB : A.IMediaDatabase
    {
        const int NotImplemented = unchecked((int)0x80004001);
        const int Failed = unchecked((int)0x80004005);

        readonly List<TrackRecord> tracks = new List<TrackRecord>();
        readonly List<Entry> playlists = new List<Entry>();

        internal sealed class Entry
        {
            public long Id;
            public string Name;
            public BXF Info;
            public long Created;
            public List<long> Items = new List<long>();
        }

        /// <summary>The model and id of the device the database is written for.</summary>
        internal string DeviceType { get; set; }

        internal string DeviceId { get; set; }

        /// <summary>The file the database was last written to.</summary>
        internal string FilePath { get; set; }

        internal IList<TrackRecord> Tracks {
            get { return tracks; }
        }

        internal IList<Entry> Playlists {
            get { return playlists; }
        }

        internal TrackRecord FindTrack(long id)
        {
            return tracks.Find(t => t.Header.Id == id);
        }

        internal Entry FindPlaylist(long id)
        {
            return playlists.Find(p => p.Id == id);
        }

        /// <summary>Adds the track, or replaces the one with its id.</summary>
        internal void PutTrack(TrackRecord record)
        {
            int index = tracks.FindIndex(t => t.Header.Id == record.Header.Id);
            if (index >= 0)
                tracks[index] = record;
            else
                tracks.Add(record);
        }

        internal int GetTrack(int index, out TrackRecord record)
        {
            record = index >= 0 && index < tracks.Count ? tracks[index] : new TrackRecord();
            return index >= 0 && index < tracks.Count ? 0 : Failed;
        }

        /// <summary>Reads the database from its text; 0 when it is read.</summary>
        public int Load(byte[] data, int length, ParseOptions options, int format)
        {
            try {
                Read(Encoding.UTF8.GetString(data, 0, length));
                return 0;
            } catch (FormatException) {
                return Failed;
            } catch (OverflowException) {
                return Failed;
            }
        }

        public int GetPlaylistTrackCount(long id, out int count)
        {
            Entry entry = FindPlaylist(id);
            count = entry == null ? 0 : entry.Items.Count;
            return entry == null ? Failed : 0;
        }

        public int GetPlaylistTrackId(long id, int index, out long trackId)
        {
            Entry entry = FindPlaylist(id);
            trackId = entry != null && index >= 0 && index < entry.Items.Count ? entry.Items[index] : 0L;
            return entry != null && index >= 0 && index < entry.Items.Count ? 0 : Failed;
        }

        public int RemovePlaylistTrack(long id, long trackId)
        {
            Entry entry = FindPlaylist(id);
            return entry != null && entry.Items.Remove(trackId) ? 0 : Failed;
        }

        /// <summary>Adds a playlist: its id, whether it is the master one, its sort order, podcast flag, kind, creation (Mac time) and name.</summary>
        public int AddPlaylist(long id, int master, int hidden, int sortOrder, int podcast, int locked, long parentId, int smart, int kind, int folder, int created, string name)
        {
            if (FindPlaylist(id) != null)
                return Failed;
            playlists.Add(new Entry { Id = id, Name = name, Info = new BXF { Master = master, Podcast = podcast, Kind = kind }, Created = created });
            return 0;
        }

        public int GetPlaylistCount(out int count)
        {
            count = playlists.Count;
            return 0;
        }

        public int GetPlaylistId(int index, out long id)
        {
            id = index >= 0 && index < playlists.Count ? playlists[index].Id : 0L;
            return index >= 0 && index < playlists.Count ? 0 : Failed;
        }

        public int GetVersion(out int version)
        {
            version = 1;
            return 0;
        }

        public int Open(byte[] buffer, int length)
        {
            return Load(buffer, length, ParseOptions.Default, 0);
        }

        /// <summary>Writes the database's text into the buffer; a buffer missing or too short gets nothing, and the result is the length needed.</summary>
        public int Save(byte[] buffer, int length, A.DatabaseKind kind, int options)
        {
            return Fill(Write(), buffer, length);
        }

        public int DeletePlaylist(long id)
        {
            return playlists.RemoveAll(p => p.Id == id) > 0 ? 0 : Failed;
        }

        public int ClearPlaylist(long id)
        {
            Entry entry = FindPlaylist(id);
            if (entry == null)
                return Failed;
            entry.Items.Clear();
            return 0;
        }

        public int RenamePlaylist(long id, string name)
        {
            Entry entry = FindPlaylist(id);
            if (entry == null)
                return Failed;
            entry.Name = name;
            return 0;
        }

        public int DeleteTrack(long id)
        {
            return tracks.RemoveAll(t => t.Header.Id == id) > 0 ? 0 : Failed;
        }

        public int GetTrackCount(out int count)
        {
            count = tracks.Count;
            return 0;
        }

        public int GetTrackId(int index, out long id)
        {
            id = index >= 0 && index < tracks.Count ? tracks[index].Header.Id : 0L;
            return index >= 0 && index < tracks.Count ? 0 : Failed;
        }

        public int GetPlaylistItemCount(long playlistId, out int count)
        {
            return GetPlaylistTrackCount(playlistId, out count);
        }

        public int GetPlaylistItem(long playlistId, int index, out long trackId)
        {
            return GetPlaylistTrackId(playlistId, index, out trackId);
        }

        public int RemovePlaylistItem(long playlistId, long trackId)
        {
            return RemovePlaylistTrack(playlistId, trackId);
        }

        public int AddPlaylistItem(long playlistId, long trackId)
        {
            Entry entry = FindPlaylist(playlistId);
            if (entry == null || FindTrack(trackId) == null)
                return Failed;
            if (!entry.Items.Contains(trackId))
                entry.Items.Add(trackId);
            return 0;
        }

        /// <summary>A listing of the tracks (title, artist, album and location, tab-separated), in UTF-8; a buffer missing or too short gets nothing, and the result is the length needed.</summary>
        public int ExportData(byte[] buffer, int length)
        {
            var text = new StringBuilder();
            foreach (TrackRecord track in tracks)
                text.Append(track.Title).Append('\t').Append(track.Artist).Append('\t').Append(track.Album).Append('\t').Append(track.Location).Append('\n');
            return Fill(Encoding.UTF8.GetBytes(text.ToString()), buffer, length);
        }

        public int Commit()
        {
            return 0;
        }

        public int GetPlaylistInfo(int index, out BXF info, out string name)
        {
            bool found = index >= 0 && index < playlists.Count;
            info = found ? playlists[index].Info : default(BXF);
            name = found ? playlists[index].Name : null;
            return found ? 0 : Failed;
        }

        public int GetPlaylistInfoById(long id, out BXF info)
        {
            Entry entry = FindPlaylist(id);
            info = entry != null ? entry.Info : default(BXF);
            return entry != null ? 0 : Failed;
        }

        public int Close()
        {
            tracks.Clear();
            playlists.Clear();
            return 0;
        }

        public int CreatePlaylist(string name, A.PlaylistKind kind, out int index) { index = -1; return NotImplemented; }

        public int SetPlaylistData(int index, byte[] buffer, int length) { return NotImplemented; }

        public int InsertPlaylistItem(long playlistId, int position, int flags, long trackId) { return NotImplemented; }

        public int SetTrackString(long id, int field, string value) { return NotImplemented; }

        public int SetItemValues(long id, A.ItemKind kind, int value1, int value2, int value3, int value4, int value5, int value6, int value7, int value8, int value9, int value10, int value11, int value12, int value13, int value14, int value15, int value16, int value17) { return NotImplemented; }

        public int SetItemString(long id, A.ItemKind kind, int field, string value) { return NotImplemented; }

        public int AppendItemString(long id, A.ItemKind kind, int field, string value) { return NotImplemented; }

        public int ClearItemStrings(long id, A.ItemKind kind) { return NotImplemented; }

        public int CreateTrack(out long id) { id = 0L; return NotImplemented; }

        public int GetTrackInfo(long id, out int value1, out int value2, out int value3, out int value4, out long size, out int value5, out int value6, out int value7, out int value8, ref string path, out int value9, out int value10)
        {
            value1 = value2 = value3 = value4 = value5 = value6 = value7 = value8 = value9 = value10 = 0;
            size = 0L;
            return NotImplemented;
        }

        public int SetTrackPath(long id, string path) { return NotImplemented; }

        public int SetTrackInfo(long id, int value1, int value2, int value3, int value4, int value5, long size, int value6, int value7, int value8, int value9, string path) { return NotImplemented; }

        public int ResetTrack(long id) { return NotImplemented; }

        public int ImportData(byte[] buffer, int length, string path, out int result, int options) { result = 0; return NotImplemented; }

        public int SetOption(int value) { return NotImplemented; }

        public int GetTrackDatabaseId(long id, out long databaseId) { databaseId = 0L; return NotImplemented; }

        public int SetTrackArtwork(long id, int length, byte[] data) { return NotImplemented; }

        public int GetItemString(long id, int field, out string value) { value = null; return NotImplemented; }

        public int SetFormat(A.DatabaseKind kind, A.FormatLevel level) { return NotImplemented; }

        public int SetItemLong(long id, A.ItemKind kind, int field, long value) { return NotImplemented; }

        public int OpenFile(string path, A.FormatLevel level) { return NotImplemented; }

        static int Fill(byte[] data, byte[] buffer, int length)
        {
            if (buffer == null || length < data.Length)
                return data.Length;
            Array.Copy(data, buffer, data.Length);
            return 0;
        }

        byte[] Write()
        {
            var text = new StringBuilder();
            text.Append("[database]\nDevice=").Append(DeviceType).Append("\nId=").Append(DeviceId).Append('\n');
            foreach (TrackRecord track in tracks) {
                text.Append("[track]\n");
                object header = track.Header;
                foreach (FieldInfo field in typeof(TrackHeader).GetFields())
                    text.Append(field.Name).Append('=').Append(Convert.ToString(field.GetValue(header), CultureInfo.InvariantCulture)).Append('\n');
                foreach (FieldInfo field in typeof(TrackRecord).GetFields()) {
                    object value = field.Name == "Header" ? null : field.GetValue(track);
                    if (value != null)
                        text.Append(field.Name).Append('=').Append(Convert.ToString(value, CultureInfo.InvariantCulture).Replace('\n', ' ')).Append('\n');
                }
            }
            foreach (Entry playlist in playlists) {
                text.Append("[playlist]\nId=").Append(playlist.Id).Append("\nName=").Append(playlist.Name)
                    .Append("\nMaster=").Append(playlist.Info.Master).Append("\nPodcast=").Append(playlist.Info.Podcast)
                    .Append("\nKind=").Append(playlist.Info.Kind).Append("\nCreated=").Append(playlist.Created)
                    .Append("\nItems=").Append(string.Join(",", playlist.Items)).Append('\n');
            }
            return Encoding.UTF8.GetBytes(text.ToString());
        }

        void Read(string text)
        {
            tracks.Clear();
            playlists.Clear();
            TrackRecord track = null;
            Entry playlist = null;
            foreach (string raw in text.Split('\n')) {
                string line = raw.Trim();
                if (line == "[track]") {
                    track = new TrackRecord();
                    playlist = null;
                    tracks.Add(track);
                    continue;
                }
                if (line == "[playlist]") {
                    playlist = new Entry();
                    track = null;
                    playlists.Add(playlist);
                    continue;
                }
                int equals = line.IndexOf('=');
                if (equals <= 0)
                    continue;
                string key = line.Substring(0, equals).Trim();
                string value = line.Substring(equals + 1).Trim();
                if (track != null)
                    SetField(track, key, value);
                else if (playlist != null)
                    SetField(playlist, key, value);
                else if (key == "Device")
                    DeviceType = value;
                else if (key == "Id")
                    DeviceId = value;
            }
        }

        static void SetField(TrackRecord track, string key, string value)
        {
            FieldInfo field = typeof(TrackHeader).GetField(key);
            if (field != null) {
                object header = track.Header;
                field.SetValue(header, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
                track.Header = (TrackHeader)header;
                return;
            }
            field = typeof(TrackRecord).GetField(key);
            if (field != null && field.Name != "Header")
                field.SetValue(track, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
        }

        static void SetField(Entry playlist, string key, string value)
        {
            switch (key) {
            case "Id":
                playlist.Id = long.Parse(value, CultureInfo.InvariantCulture);
                break;
            case "Name":
                playlist.Name = value;
                break;
            case "Master":
                playlist.Info.Master = int.Parse(value, CultureInfo.InvariantCulture);
                break;
            case "Podcast":
                playlist.Info.Podcast = int.Parse(value, CultureInfo.InvariantCulture);
                break;
            case "Kind":
                playlist.Info.Kind = int.Parse(value, CultureInfo.InvariantCulture);
                break;
            case "Created":
                playlist.Created = long.Parse(value, CultureInfo.InvariantCulture);
                break;
            case "Items":
                foreach (string id in value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    playlist.Items.Add(long.Parse(id.Trim(), CultureInfo.InvariantCulture));
                break;
            }
        }
    }
}
