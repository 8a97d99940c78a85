namespace PureMP
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// The player device's calls on its database engine (TagDB): a track of the device (TagMedia)
    /// becomes a track record and back, playlists are added, renamed, filled and emptied, the database
    /// is written for the device it belongs to and signed. A call that succeeds gives true (or 0 where
    /// the engine's result is handed on).
    /// </summary>
    internal static class TDB
    {
        public static TagDB CreateDB()
        {
            return new TagDB();
        }

        /// <summary>
        /// A database for a device that has none: read from the file given, when there is one, else
        /// new, with its master playlist named after the device.
        /// </summary>
        public static bool CreateDBFromFile(int version, string deviceType, string path, string deviceId, out TagDB db)
        {
            db = new TagDB();
            db.DeviceType = deviceType;
            db.DeviceId = deviceId;
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                byte[] data = File.ReadAllBytes(path);
                return db.Load(data, data.Length, ParseOptions.Default, version) == 0;
            }
            return db.AddPlaylist(DBUtil.NewPersistentId(), 1, 1, 0, 0, 0, 0L, 0, (int)PlaylistKind.Normal, 0, (int)DBUtil.ToMacTime(DateTime.Now), deviceType) == 0;
        }

        public static bool Save(TagDB db, string deviceType, string deviceId, Stream stream)
        {
            db.DeviceType = deviceType;
            db.DeviceId = deviceId;
            int length = db.Save(null, 0, A.DatabaseKind.Main, 0);
            byte[] data = new byte[length];
            if (db.Save(data, length, A.DatabaseKind.Main, 0) != 0)
            {
                return false;
            }
            stream.Write(data, 0, data.Length);
            FileStream file = stream as FileStream;
            if (file != null)
            {
                db.FilePath = file.Name;
            }
            return true;
        }

        /// <summary>Signs a database file for a device: a SHA-1 of the file and the device id, in the file beside it (.sig).</summary>
        public static void SignDatabase(string path, string deviceId)
        {
            byte[] data = File.ReadAllBytes(path);
            byte[] id = Encoding.UTF8.GetBytes(deviceId ?? string.Empty);
            byte[] all = new byte[data.Length + id.Length];
            data.CopyTo(all, 0);
            id.CopyTo(all, data.Length);
            using (SHA1 sha = SHA1.Create())
            {
                File.WriteAllText(path + ".sig", BitConverter.ToString(sha.ComputeHash(all)).Replace("-", string.Empty));
            }
        }

        /// <summary>The device's file of access rights beside the database (SBAccess.db): its model, serial and how it signs.</summary>
        public static bool TrySaveFile(TagDB db, string folder, string deviceType, string serial, int loaderId)
        {
            try
            {
                File.WriteAllText(Path.Combine(folder, "SBAccess.db"), deviceType + "\n" + serial + "\n" + loaderId + "\n");
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        public static string GetCurrDBFilePath(TagDB db)
        {
            return db.FilePath ?? string.Empty;
        }

        public static bool Export(TagDB db, Stream stream)
        {
            int length = db.ExportData(null, 0);
            byte[] data = new byte[length];
            if (db.ExportData(data, length) != 0)
            {
                return false;
            }
            stream.Write(data, 0, data.Length);
            return true;
        }

        public static void Close(TagDB db)
        {
            db.Close();
        }

        public static int GetTrackCount(TagDB db)
        {
            int count;
            db.GetTrackCount(out count);
            return count;
        }

        /// <summary>The number of tracks with this media type code.</summary>
        public static int GetTrackCount(TagDB db, int mediaType)
        {
            int count = 0;
            foreach (TrackRecord track in db.Tracks)
            {
                if (track.Header.MediaType == (uint)mediaType)
                {
                    count++;
                }
            }
            return count;
        }

        public static int GetTrack(int index, TagDB db, out TrackRecord record)
        {
            return db.GetTrack(index, out record);
        }

        /// <summary>The kind of a media type code: the codes of a kind's audio and video forms give the kind.</summary>
        public static A.XYF ToMediaKind(int mediaType)
        {
            switch (mediaType)
            {
                case 1:
                    return A.XYF.Music;
                case 2:
                    return A.XYF.Movie;
                case 4:
                case 6:
                    return A.XYF.Podcast;
                case 8:
                    return A.XYF.Audiobook;
                case 16:
                case 0x200000:
                case 0x200002:
                    return A.XYF.ITunesU;
                case 32:
                case 35:
                    return A.XYF.MusicVideo;
                case 64:
                case 66:
                    return A.XYF.TVShow;
            }
            return A.XYF.None;
        }

        /// <summary>Adds a track of the device as a record: its texts, numbers and location (its file's path, folders separated by ':').</summary>
        public static bool AddTrack(TagDB db, TagMedia track, A.XYF kind, long artworkId, int artworkSize, int dbVersion)
        {
            TrackRecord record = db.FindTrack(track.Id) ?? new TrackRecord();
            record.Header.Id = track.Id;
            record.Header.TimeAdded = DBUtil.ToMacTime(DateTime.Now);
            record.Header.MediaType = (uint)(track.MediaType != 0 ? track.MediaType : (int)kind);
            record.Header.MovieFlag = (track.MediaClass & A.YYF.Video) == A.YYF.Video ? 1 : 0;
            record.Header.Bitrate = (uint)Math.Max(0, track.Bitrate);
            record.Header.SampleRate = (uint)Math.Max(0, track.SampleRate);
            record.Header.TrackNumber = (uint)Math.Max(0, track.TrackNumber);
            record.Header.TrackCount = (uint)Math.Max(0, track.TrackCount);
            record.Header.DiscNumber = (uint)Math.Max(0, track.DiscNumber);
            record.Header.DiscCount = (uint)Math.Max(0, track.DiscCount);
            record.Composer = track.Composer;
            record.Comment = track.Comment;
            record.AlbumArtist = track.AlbumArtist;
            record.SortTitle = track.SortName;
            record.SortArtist = track.SortArtist;
            record.SortAlbum = track.SortAlbum;
            record.SortAlbumArtist = track.SortAlbumArtist;
            record.SortComposer = track.SortComposer;
            Write(record, track);
            db.PutTrack(record);
            return true;
        }

        /// <summary>Writes a track's changes into its record (title, location, length, size, album, artist, genre, year).</summary>
        public static bool UpdateTrack(TagDB db, A.AZF track)
        {
            TrackRecord record = db.FindTrack(track.Id);
            if (record == null)
            {
                return false;
            }
            Write(record, track);
            db.PutTrack(record);
            return true;
        }

        private static void Write(TrackRecord record, A.AZF track)
        {
            record.Title = track.GE;
            record.Location = (track.NC ?? string.Empty).Replace(Path.DirectorySeparatorChar, ':');
            record.Header.Duration = (uint)Math.Max(0, track.RK);
            record.Header.FileSize = (uint)Math.Min(uint.MaxValue, Math.Max(0L, track.GZ));
            record.Size = track.GZ;
            record.Header.TimeModified = DBUtil.ToMacTime(track.PC == DateTime.MinValue ? DateTime.Now : track.PC);
            record.Album = track.VK;
            record.Artist = track.UK;
            record.Genre = track.WK;
            record.Header.Year = (uint)Math.Max(0, track.XK);
        }

        public static bool DeleteTrack(TagDB db, long id)
        {
            return db.DeleteTrack(id) == 0;
        }

        /// <summary>Takes the track out of every playlist.</summary>
        public static void PurgeTrack(TagDB db, long id)
        {
            foreach (TagDB.Entry playlist in db.Playlists)
            {
                playlist.Items.RemoveAll(item => item == id);
            }
        }

        public static List<TagPlaylist> GetPlaylists(TagDB db)
        {
            List<TagPlaylist> result = new List<TagPlaylist>();
            foreach (TagDB.Entry entry in db.Playlists)
            {
                PlaylistKind kind = entry.Info.Podcast != 0 ? PlaylistKind.Podcasts : (Enum.IsDefined(typeof(PlaylistKind), entry.Info.Kind) ? (PlaylistKind)entry.Info.Kind : PlaylistKind.Normal);
                result.Add(new TagPlaylist(entry.Id, entry.Name, DBUtil.ToDateTime(entry.Created), entry.Info.Master != 0, entry.Info.Master != 0, entry.Items.ToArray(), kind));
            }
            return result;
        }

        public static int GetPlaylistInfo(long id, TagDB db, out BXF record)
        {
            return db.GetPlaylistInfoById(id, out record);
        }

        public static bool PlaylistExists(TagDB db, long id)
        {
            return db.FindPlaylist(id) != null;
        }

        public static bool GetMasterPlaylistId(TagDB db, out long id)
        {
            foreach (TagDB.Entry entry in db.Playlists)
            {
                if (entry.Info.Master != 0)
                {
                    id = entry.Id;
                    return true;
                }
            }
            id = 0L;
            return false;
        }

        /// <summary>The master playlist is the device's own: the user does not change it.</summary>
        public static bool IsLockedPlaylist(TagDB db, long id)
        {
            TagDB.Entry entry = db.FindPlaylist(id);
            return entry != null && entry.Info.Master != 0;
        }

        public static bool AddPlaylist(TagDB db, A.CZF playlist)
        {
            return db.AddPlaylist(playlist.Id, 0, 0, 0, playlist.Kind == PlaylistKind.Podcasts ? 1 : 0, 0, 0L, 0, (int)playlist.Kind, 0, (int)DBUtil.ToMacTime(playlist.Created), playlist.Name) == 0;
        }

        public static bool RenamePlaylist(TagDB db, long id, string name)
        {
            return db.RenamePlaylist(id, name) == 0;
        }

        public static bool DeletePlaylist(TagDB db, long id)
        {
            return db.DeletePlaylist(id) == 0;
        }

        public static int GetPlaylistTracks(long playlistId, TagDB db, out long[] ids, out int count)
        {
            TagDB.Entry entry = db.FindPlaylist(playlistId);
            ids = entry == null ? new long[0] : entry.Items.ToArray();
            count = ids.Length;
            return entry == null ? 1 : 0;
        }

        public static bool AddTrackToPlaylist(TagDB db, long playlistId, long trackId)
        {
            return db.AddPlaylistItem(playlistId, trackId) == 0;
        }

        public static bool RemoveTrackFromPlaylist(TagDB db, long playlistId, long trackId)
        {
            return db.RemovePlaylistItem(playlistId, trackId) == 0;
        }

        public static bool AddToMasterPlaylist(TagDB db, long trackId)
        {
            long master;
            return GetMasterPlaylistId(db, out master) && AddTrackToPlaylist(db, master, trackId);
        }

        /// <summary>Adds a podcast or course (iTunes U) track to the playlist of its kind.</summary>
        public static bool AddToSpecialPlaylists(TagDB db, List<TagPlaylist> playlists, TagMedia track, int dbVersion)
        {
            PlaylistKind kind = track.MediaKind == A.XYF.Podcast ? PlaylistKind.Podcasts : PlaylistKind.ITunesU;
            bool added = false;
            foreach (TagPlaylist playlist in playlists)
            {
                if (playlist.Kind == kind)
                {
                    added |= AddTrackToPlaylist(db, playlist.Id, track.Id);
                }
            }
            return added;
        }

        /// <summary>A shuffle player's database (ShuffleDB), made empty for the device.</summary>
        public static bool CreateShuffleDB(string path, string deviceType)
        {
            try
            {
                using (FileStream stream = File.Create(path))
                {
                    return ShuffleDBHelper.Save(new ShuffleDB(), stream);
                }
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
