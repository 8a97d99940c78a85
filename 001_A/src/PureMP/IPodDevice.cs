using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

using Syromex.Multimedia.MediaInfo;
using Syromex.Multimedia.MetaTags;
using A;
using StringTable = A.WDG;
using Utility = Syromex.Multimedia.MediaInfo.Utility;

namespace PureMP
{
    /// <summary>
    /// Device on Windows
    /// </summary>
    internal class IPodDevice : IMediaDevice, IPlaylistDevice, IDisposable
    {
        #region Const variables
        private const string ITUNES_MUSIC_FOLDER = "/iPod_Control/Music/";
        private const string ITUNES_DATABASE_FIRST_VERSION = @"iPod_Control\iTunes\iTunesDB";
        private const string ITUNES_DATABASE_SECOND_VERSION = @"iPod_Control\iTunes\iTunesCDB";
        private const string ITUNES_DATABASE_FOR_SHUFFLE = @"iPod_Control\iTunes\iTunesSD";
        private const string ITUNES_SD = @"iTunesDB";
        private const string ART_IMAGE_DIRECTORY = @"iPod_Control\Artwork\";
        private const string ART_IMAGE_DATABASE_NAME = @"iPod_Control\Artwork\ArtworkDB";
        /// <summary>
        /// Minimum milliseconds between two unforced reloads in Refresh.
        /// </summary>
        private const int DEVICE_TIMEOUT = 5000;
        #endregion

        #region Private variables
        IFileMan fileMan;
        TagDB currentDatabase;
        ShuffleDB shuffleDatabase;
        string deviceType;
        string deviceId;
        int dbFormat;
        int lastRefreshTime;
        string tempPath;
        string tempPath3;
        string ipodArtDbPath;
        string ipodArtPath;
        string tempArtPath;
        string artCachePath;
        string artDbPath;
        string exportPath;
        string databasePath;
        string databasePath3;
        string ipodRootPath;
        ArtworkDB artworkDb;
        string[] artworkFiles;
        /// <summary>
        /// Cleared by UpdateTrack for its own commit, by shuffle commits and after a failed artwork
        /// load. BackupiPodDatabase and GetArtwork check it.
        /// </summary>
        bool syncArtwork = true;
        bool artworkChecked;
        string sha1sum;
        int itemCount;
        long totalSize;
        /// <summary>
        /// Nesting depth of Begin/End; the commit runs when it returns to zero.
        /// </summary>
        int beginCount;

        /// <summary>
        /// Plain contexts are completed in End; commitingContexts2 also holds files still to be
        /// copied. The outermost End empties both lists.
        /// </summary>
        List<CreateFileContext> commitingContexts = new List<CreateFileContext>();
        List<CreateFileContextEx> commitingContexts2 = new List<CreateFileContextEx>();
        List<TagMedia> trackList;
        List<TagMedia> videoTracks = new List<TagMedia>();
        List<TagMedia> audioTracks = new List<TagMedia>();
        List<TagPlaylist> playlists;

        ChangeLog changeLog;
        bool isShuffle;
        int hashType;
        int dbVersion;
        int nextIndex;
        /// <summary>
        /// False only while RestoreDatabase is copying files from the device.
        /// </summary>
        bool restoreDone;
        DeviceContext deviceContext;
        bool batchMode;
        #endregion

        #region Constructor and Disponse of Device
        /// <summary>
        /// Initialized the new instance of Device
        /// </summary>
        /// <param name="context">device context</param>
        public IPodDevice(DeviceContext context)
        {
            Logger.Write(StringTable.Get(16405), LogLevel.Debug);
            this.changeLog = new ChangeLog();
            this.fileMan = context.FileManager;
            this.deviceContext = context;
            this.ipodRootPath = context.RootPath;
            this.dbVersion = context.DBVersion;
            this.deviceId = context.ProductSN;
            this.deviceType = context.DeviceType;
            this.isShuffle = false;
            this.hashType = context.LoaderID;
            this.artworkFiles = null;

            // Temp files live in a per-device folder named after the serial number. If creating it
            // fails, one retry uses a suffixed name; a second failure is only logged.
            string tempFolder = Path.Combine(AppPaths.TempFolder, context.ProductSN, StringTable.Get(4072));
            if (!Directory.Exists(tempFolder))
            {
                try
                {
                    Directory.CreateDirectory(tempFolder);
                }
                catch (Exception ex)
                {
                    Logger.Write(StringTable.Get(16456) + tempFolder, ex);
                    try
                    {
                        tempFolder = tempFolder + StringTable.Get(16505);
                        Directory.CreateDirectory(tempFolder);
                    }
                    catch (Exception ex2)
                    {
                        Logger.Write(StringTable.Get(16514) + tempFolder, ex2);
                    }
                }
            }

            this.dbFormat = 0;
            // The type is trimmed, lowercased and stripped of underscores before matching. The
            // three matching families use the alternate database path and dbFormat 1, which InitDB
            // passes to Load.
            string type = deviceType.Trim().ToLower().Replace("_", string.Empty);
            if (type.Contains(StringTable.Get(2541)) || type.Contains(StringTable.Get(2530)) || type.Contains(StringTable.Get(2552)))
            {
                this.databasePath = Path.Combine(context.RootPath, StringTable.Get(16589));
                this.dbFormat = 1;
            }
            else
            {
                this.databasePath = Path.Combine(context.RootPath, StringTable.Get(16648));
                this.dbFormat = 0;
            }

            this.databasePath3 = Path.Combine(context.RootPath, StringTable.Get(16705));
            // For device types matching this string, a shuffle database is created on the device
            // if it is missing; the same match sets isShuffle below.
            if (deviceType.ToLower().Contains(StringTable.Get(1252)))
            {
                if (!File.Exists(databasePath3))
                {
                    bool created = TDB.CreateShuffleDB(databasePath3, deviceType);
                }
            }

            // Leftovers from an earlier session are deleted so a stale copy is never loaded in
            // place of the device's.
            this.tempPath3 = Path.Combine(tempFolder, StringTable.Get(16762));
            try
            {
                if (File.Exists(tempPath3))
                {
                    File.Delete(tempPath3);
                }
            }
            catch (Exception)
            {
            }

            this.ipodArtDbPath = Path.Combine(context.RootPath, StringTable.Get(16787));
            this.ipodArtPath = Path.Combine(context.RootPath, StringTable.Get(16848));
            this.tempArtPath = Path.Combine(tempFolder, StringTable.Get(16848));
            try
            {
                if (Directory.Exists(tempArtPath))
                {
                    Directory.Delete(tempArtPath, true);
                }
                Directory.CreateDirectory(tempArtPath);
            }
            catch (Exception)
            {
            }

            this.exportPath = Path.Combine(tempFolder, StringTable.Get(16891));
            this.artCachePath = Path.Combine(tempFolder, StringTable.Get(16934));
            this.artDbPath = Path.Combine(tempFolder, StringTable.Get(16979));
            if (File.Exists(artDbPath))
            {
                File.Delete(artDbPath);
            }
            this.tempPath = Path.Combine(tempFolder, StringTable.Get(17006));
            if (File.Exists(tempPath))
            {
                File.Delete(tempPath);
            }

            string lowerType = deviceType.ToLower();
            if (lowerType.Contains(StringTable.Get(1252)))
            {
                this.isShuffle = true;
            }

            this.trackList = new List<TagMedia>();
            this.playlists = new List<TagPlaylist>();
            this.restoreDone = true;
            this.sha1sum = string.Empty;
            // Gives InitDB a copy of the device database to read before the first Refresh.
            bool copied = CopyFile(databasePath, tempPath);
        }

        /// <summary>
        /// Release the device
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Release the device
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (currentDatabase != null)
            {
                currentDatabase = null;
            }
            if (shuffleDatabase != null)
            {
                shuffleDatabase = null;
            }
            if (trackList != null)
            {
                trackList.Clear();
                trackList = null;
            }
            if (playlists != null)
            {
                playlists.Clear();
                playlists = null;
            }
            audioTracks.Clear();
            videoTracks.Clear();
        }
        #endregion

        #region Type definations
        /// <summary>
        /// 创建文件上下文
        /// </summary>
        public class CreateFileContext
        {
            IOperationContext context;

            /// <summary>
            /// 构造函数
            /// </summary>
            public CreateFileContext(IOperationContext context)
            {
                this.context = context;
            }
            /// <summary>
            /// 取得当前操作上下文
            /// </summary>
            public IOperationContext Context
            {
                get
                {
                    return context;
                }
            }
        }

        /// <summary>
        /// Item with an id and a sort name
        /// </summary>
        public class SortNameItem : ISortNameItem
        {
            private int id;
            private string sortName;

            public SortNameItem()
            {
            }

            public SortNameItem(int id, string sortName)
            {
                this.id = id;
                this.sortName = sortName;
            }

            public int Id
            {
                get
                {
                    return id;
                }
                set
                {
                    id = value;
                }
            }

            public string SortName
            {
                get
                {
                    return sortName;
                }
                set
                {
                    sortName = value;
                }
            }
        }

        /// <summary>
        /// 创建文件上下文
        /// </summary>
        public class CreateFileContextEx : CreateFileContext
        {
            /// <summary>
            /// The thumbnail belongs to this item and is disposed in End once the commit finishes.
            /// </summary>
            long id;
            string tranID;
            IMediaSource source;
            public ProgressContext Progress;
            string medialocation;
            System.Drawing.Bitmap image;
            bool handled;

            /// <summary>
            /// 构造函数
            /// </summary>
            public CreateFileContextEx(long id, string tranID, string medialocation, IMediaSource source, System.Drawing.Bitmap image, IOperationContext context) : base(context)
            {
                this.id = id;
                this.tranID = tranID;
                this.source = source;
                this.medialocation = medialocation;
                this.image = image;
            }
            /// <summary>
            /// 媒体ID
            /// </summary>
            public long Id
            {
                get
                {
                    return id;
                }
            }
            /// <summary>
            /// 需要创建的媒体ID
            /// </summary>
            public string MediaID
            {
                get
                {
                    return tranID;
                }
            }
            /// <summary>
            /// 媒体地址
            /// </summary>
            public string MediaLocation
            {
                get
                {
                    return medialocation;
                }
            }
            /// <summary>
            /// 源文件
            /// </summary>
            public IMediaSource Source
            {
                get
                {
                    return source;
                }
            }
            /// <summary>
            /// 封面图
            /// </summary>
            public System.Drawing.Bitmap Thumbnail
            {
                get
                {
                    return image;
                }
            }
            /// <summary>
            /// 是否已处理
            /// </summary>
            public bool Handled
            {
                get
                {
                    return handled;
                }
                set
                {
                    handled = value;
                }
            }
        }

        /// <summary>
        /// Operation context that raises an event when completed
        /// </summary>
        public class NotifyingOperationContext : IOperationContext, INotifyCompleted
        {
            private IOperationContext inner;

            public NotifyingOperationContext(IOperationContext inner)
            {
                this.inner = inner;
            }

            public void Complete()
            {
                // The inner context completes before Completed is raised, so handlers see its
                // final state.
                inner.Complete();
                OnCompleted(EventArgs.Empty);
            }

            public bool IsCancelled
            {
                get
                {
                    return inner.IsCancelled;
                }
            }

            public object UserState
            {
                get
                {
                    return inner.UserState;
                }
            }

            public string Message
            {
                get
                {
                    return inner.Message;
                }
                set
                {
                    inner.Message = value;
                }
            }

            public int ErrorCode
            {
                get
                {
                    return inner.ErrorCode;
                }
                set
                {
                    inner.ErrorCode = value;
                }
            }

            public OperationStatus Status
            {
                get
                {
                    return inner.Status;
                }
                set
                {
                    inner.Status = value;
                }
            }

            public void ReportProgress(int value)
            {
                inner.ReportProgress(value);
            }

            public int Progress
            {
                get
                {
                    return inner.Progress;
                }
            }

            protected virtual void OnCompleted(EventArgs e)
            {
                // The handler is copied to a local first, so an unsubscribe between the check and
                // the call cannot lead to a call on null.
                EventHandler handler = Completed;
                if (handler != null)
                {
                    handler(this, e);
                }
            }

            public event EventHandler Completed;
        }
        #endregion

        #region Private functions
        private string GetDBPath(string path)
        {
            string dbPath = string.Empty;
            return dbPath;
        }

        private bool BackupiPodDatabase()
        {
            bool res = false;
            try
            {
                // Copies the temp files back to the device, the reverse of RestoreDatabase.
                // Artwork is copied only while syncArtwork is set, and never for shuffle devices.
                // The result is true only when every copy succeeds.
                res = CopyFile(tempPath, databasePath);
                if (isShuffle)
                {
                    res &= CopyFile(tempPath3, databasePath3);
                }
                if (syncArtwork && !isShuffle)
                {
                    if (fileMan.IsDirectoryExists(tempArtPath))
                    {
                        if (!fileMan.IsDirectoryExists(ipodArtPath))
                        {
                            fileMan.CreateDirectory(ipodArtPath);
                        }
                        string[] files = fileMan.GetFiles(tempArtPath);
                        foreach (string file in files)
                        {
                            FileInfo info = new FileInfo(file);
                            string target = Path.Combine(ipodArtPath, info.Name);
                            res &= CopyFile(file, target);
                        }
                    }
                    res &= CopyFile(artDbPath, ipodArtDbPath);
                }
            }
            catch (Exception)
            {
                res = false;
            }
            return res;
        }

        private bool RefreshArtworkFiles()
        {
            if (artworkDb == null)
            {
                return false;
            }
            string[] files;
            bool found = ArtworkHelper.GetFileNames(artworkDb, out files);
            int index = 0;
            // With fewer than two names cached, the array is replaced by the database's file
            // names. Otherwise positions are kept, and names matching no database file become
            // empty strings.
            if (artworkFiles == null || artworkFiles.Length < 2)
            {
                artworkFiles = new string[files.Length];
                foreach (string file in files)
                {
                    artworkFiles[index] = file;
                    index++;
                }
                return true;
            }
            index = 0;
            foreach (string name in artworkFiles)
            {
                bool used = StartsWithAny(name, files);
                if (!used)
                {
                    artworkFiles[index] = string.Empty;
                }
                index++;
            }
            return true;
        }

        private bool StartsWithAny(string name, string[] prefixes)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            if (prefixes.Length <= 0)
            {
                return false;
            }
            bool res = false;
            foreach (string prefix in prefixes)
            {
                if (string.IsNullOrEmpty(prefix))
                {
                    continue;
                }
                // StartsWith with a single string argument compares culture-sensitively. Null or
                // empty names, an empty prefix list and empty prefixes never match.
                if (name.StartsWith(prefix))
                {
                    res = true;
                    break;
                }
            }
            return res;
        }

        private bool RestoreArtwork()
        {
            bool fileCopied = true;
            bool dbCopied = true;
            dbCopied = CopyFile(ipodArtDbPath, artDbPath);
            if (dbCopied)
            {
                if (fileMan.IsDirectoryExists(ipodArtPath))
                {
                    if (!fileMan.IsDirectoryExists(tempArtPath))
                    {
                        DirectoryInfo dirInfo = Directory.CreateDirectory(tempArtPath);
                    }
                    string[] files = fileMan.GetFiles(ipodArtPath);
                    // Only runs when the folder holds more than one file. Names containing the
                    // excluded marker, and names not exactly 13 characters long, are neither
                    // listed nor copied. Copying stops at the first failure.
                    if (files.Length > 1)
                    {
                        artworkFiles = new string[files.Length - 1];
                        int index = 0;
                        foreach (string file in files)
                        {
                            if (file.Contains(StringTable.Get(13623)))
                            {
                                continue;
                            }
                            FileInfo info = new FileInfo(file);
                            if (info.Name.Length != 13)
                            {
                                continue;
                            }
                            artworkFiles[index] = info.Name;
                            index++;
                            string target = Path.Combine(tempArtPath, info.Name);
                            fileCopied = CopyFile(file, target);
                            if (!fileCopied)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return fileCopied && dbCopied;
        }

        private bool RestoreDatabase(bool withArtwork = false)
        {
            bool dbCopied = true;
            bool artCopied = true;
            bool shuffleCopied = true;
            bool res = false;
            // restoreDone stays false while device files are copied. During that time Refresh
            // skips its reload and GetArtwork fails, until the flag is set back below.
            restoreDone = false;
            try
            {
                // A file missing on the device leaves its flag true, so absence counts as success;
                // only a failed copy makes the result false.
                if (fileMan.IsFileExists(databasePath))
                {
                    dbCopied = CopyFile(databasePath, tempPath);
                }
                if (fileMan.IsFileExists(ipodArtDbPath))
                {
                    if (withArtwork)
                    {
                        artCopied = RestoreArtwork();
                    }
                }
                if (isShuffle)
                {
                    if (fileMan.IsFileExists(databasePath3))
                    {
                        shuffleCopied = CopyFile(databasePath3, tempPath3);
                    }
                }
                if (dbCopied && artCopied && shuffleCopied)
                {
                    res = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(StringTable.Get(13642) + ex.Message, LogLevel.Info);
            }
            restoreDone = true;
            return res;
        }

        private bool CopyFile(string sourcePath, string destPath)
        {
            bool res = true;
            try
            {
                // A missing source is not an error: nothing is copied and true is returned. An
                // existing destination is overwritten, and only an exception gives false.
                if (File.Exists(sourcePath))
                {
                    File.Copy(sourcePath, destPath, true);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Write("Copy file failed, Exception occurs: " + ex.Message, LogLevel.Info);
                res = false;
            }
            return res;
        }

        private void LoadPlaylists()
        {
            if (currentDatabase == null)
            {
                Logger.Write(StringTable.Get(13829), LogLevel.Debug);
                return;
            }
            playlists.Clear();
            playlists = TDB.GetPlaylists(currentDatabase);
            Logger.Write(string.Format(StringTable.Get(13908), playlists.Count), LogLevel.Debug);
        }

        private TagMedia FindTrack(long id)
        {
            for (int i = 0; i < trackList.Count; i++)
            {
                if (id == trackList[i].Id)
                {
                    return trackList[i];
                }
            }
            return null;
        }

        private void LoadTracks()
        {
            if (currentDatabase == null)
            {
                Logger.Write(StringTable.Get(13999), LogLevel.Debug);
                return;
            }
            // nextIndex ends one past the last loaded index, or 0 for an empty database; AddTrack
            // continues from it.
            nextIndex = 0;
            trackList.Clear();
            audioTracks.Clear();
            videoTracks.Clear();
            itemCount = TDB.GetTrackCount(currentDatabase);
            for (int i = 0; i < itemCount; i++)
            {
                TagMedia track = new TagMedia();
                TrackRecord record = new TrackRecord();
                int ret = TDB.GetTrack(i, currentDatabase, out record);
                track.Id = record.Header.Id;
                ((IMediaTrack)track).FileSize = (long)record.Header.FileSize;
                track.Duration = (int)record.Header.Duration;
                track.Compilation = record.Header.Compilation;
                track.Checked = record.Header.Checked;
                // A zero timestamp means unset and leaves the property at its default. LastSkipped
                // and Bookmark go through ToLocalDateTime; the others go through ToDateTime.
                if (record.Header.TimeModified != 0)
                {
                    track.DateModified = DBUtil.ToDateTime(record.Header.TimeModified);
                }
                if (record.Header.TimeAdded != 0)
                {
                    track.DateAdded = DBUtil.ToDateTime(record.Header.TimeAdded);
                }
                if (record.Header.LastPlayed != 0)
                {
                    track.LastPlayed = DBUtil.ToDateTime((long)record.Header.LastPlayed);
                }
                if (record.Header.ReleaseDate != 0)
                {
                    track.ReleaseDate = DBUtil.ToDateTime((long)record.Header.ReleaseDate);
                }
                if (record.Header.LastSkipped != 0)
                {
                    track.LastSkipped = DBUtil.ToLocalDateTime((long)record.Header.LastSkipped);
                }
                track.MediaKind = TDB.ToMediaKind((int)record.Header.MediaType);
                // Only MovieFlag 1 makes a track video; every other value counts as audio. Each
                // track goes into exactly one of videoTracks or audioTracks, and always into
                // trackList.
                track.MediaClass = record.Header.MovieFlag != 1 ? MediaClass.Audio : MediaClass.Video;
                track.MediaType = (int)record.Header.MediaType;
                track.Bitrate = (int)record.Header.Bitrate;
                track.SampleRate = (int)record.Header.SampleRate;
                track.TrackNumber = (int)record.Header.TrackNumber;
                track.TrackCount = (int)record.Header.TrackCount;
                track.DiscCount = (int)record.Header.DiscCount;
                track.DiscNumber = (int)record.Header.DiscNumber;
                track.Rating = record.Header.Rating;
                track.PlayCount = (int)record.Header.PlayCount;
                track.SkipCount = (int)record.Header.SkipCount;
                track.Year = (int)record.Header.Year;
                if (record.Header.Bookmark != 0)
                {
                    track.Bookmark = DBUtil.ToLocalDateTime(record.Header.Bookmark);
                }
                track.BPM = (int)record.Header.BPM;
                track.StartTime = (int)record.Header.StartTime;
                track.StopTime = (int)record.Header.StopTime;
                track.SeasonNumber = record.Header.SeasonNumber;
                track.EpisodeNumber = record.Header.EpisodeNumber;
                track.Name = record.Title;

                // The stored location separates folders with ':'; for example "F00:ABCD.mp3"
                // becomes "F00\ABCD.mp3" on Windows. When the location starts with the marker
                // string and is longer than one character, its first character is dropped and the
                // rest is placed under the device root.
                string location = record.Location.Replace(':', Path.DirectorySeparatorChar);
                if (record.Location.StartsWith(StringTable.Get(13400)))
                {
                    if (record.Location.Length > 1)
                    {
                        location = Path.Combine(deviceContext.RootPath, record.Location.Substring(1).Replace(':', Path.DirectorySeparatorChar));
                    }
                }
                track.FilePath = location;
                track.Artist = record.Artist;
                track.Album = record.Album;
                track.Genre = record.Genre;
                track.Composer = record.Composer;
                track.Comment = record.Comment;
                track.Album = record.Album;
                track.AlbumArtist = record.AlbumArtist;
                ((IMediaTrack)track).FileSize = record.Size;
                track.Extras.Add(TagField.SortTitle, record.SortTitle);
                track.Extras.Add(TagField.SortArtist, record.SortArtist);
                track.Extras.Add(TagField.SortAlbum, record.SortAlbum);
                track.Extras.Add(TagField.SortAlbumArtist, record.SortAlbumArtist);
                track.Extras.Add(TagField.SortComposer, record.SortComposer);
                totalSize += ((IMediaTrack)track).FileSize;
                track.Index = i;
                nextIndex = i + 1;
                if ((track.MediaClass & MediaClass.Video) == MediaClass.Video)
                {
                    videoTracks.Add(track);
                }
                else if ((track.MediaClass & MediaClass.Audio) == MediaClass.Audio)
                {
                    audioTracks.Add(track);
                }
                trackList.Add(track);
            }
            Logger.Write(StringTable.Get(14088) + trackList.Count.ToString(), LogLevel.Debug);
        }

        private int GetInsertIndex(string name)
        {
            int index = 0;
            return index;
        }

        private void InsertTrack(TagMedia track)
        {
            int index = GetInsertIndex(track.Name);
            trackList.Insert(index, track);
        }

        private void ExportDatabase()
        {
            try
            {
                if (fileMan.IsFileExists(tempPath))
                {
                    bool loaded = InitDB(out currentDatabase);
                    if (loaded)
                    {
                        // FileMode.Create overwrites an earlier export. If the database cannot be
                        // loaded, currentDatabase is set to null.
                        using (FileStream stream = new FileStream(exportPath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                        {
                            bool exported = TDB.Export(currentDatabase, stream);
                        }
                    }
                    else
                    {
                        currentDatabase = null;
                    }
                }
                else
                {
                    currentDatabase = null;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(StringTable.Get(14177) + ex.Message, LogLevel.Info);
            }
        }

        /// <summary>
        /// Reads the whole export and decodes it as UTF-8; any error leaves content empty.
        /// </summary>
        private void ReadExportedDatabase(out string content)
        {
            content = string.Empty;
            try
            {
                byte[] buffer;
                long length = 0L;
                if (File.Exists(exportPath))
                {
                    FileInfo info = new FileInfo(exportPath);
                    length = info.Length;
                    buffer = new byte[length];
                    FileStream stream = new FileStream(exportPath, FileMode.Open);
                    stream.Read(buffer, 0, (int)length);
                    stream.Close();
                    content = System.Text.Encoding.UTF8.GetString(buffer);
                }
            }
            catch (Exception)
            {
            }
        }

        private void ExportDatabase(out string content)
        {
            content = string.Empty;
            ExportDatabase();
        }

        private bool InitDB(out TagDB db)
        {
            bool res = true;
            db = null;
            try
            {
                // The temp copy, never the device file, is what gets loaded; db stays null when
                // the temp copy is missing.
                if (!fileMan.IsFileExists(tempPath))
                {
                    Logger.Write(StringTable.Get(14252), LogLevel.Info);
                    return false;
                }
                db = TDB.CreateDB();
                using (Stream stream = fileMan.Open(tempPath, FileAccessMode.Read))
                {
                    long length = stream.Length;
                    byte[] buffer = new byte[length];
                    int read = stream.Read(buffer, 0, buffer.Length);
                    // The whole temp file is read into memory. Load returns 0 on success and
                    // receives the dbFormat chosen in the constructor from the device type.
                    res = db.Load(buffer, buffer.Length, ParseOptions.Default, dbFormat) == 0;
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Write(StringTable.Get(14347) + ex.Message, LogLevel.Info);
                return false;
            }
            return res;
        }

        private bool AddCommitingContext(IOperationContext context)
        {
            commitingContexts.Add(new CreateFileContext(context));
            return true;
        }

        private bool AddCommitingContext(long id, string mediaId, string mediaLocation, IMediaSource source, System.Drawing.Bitmap thumbnail, IOperationContext context)
        {
            commitingContexts2.Add(new CreateFileContextEx(id, mediaId, mediaLocation, source, thumbnail, context));
            return true;
        }

        private IMediaTrack[] FilterTracks(MediaKind kinds)
        {
            List<IMediaTrack> result = new List<IMediaTrack>();
            int count = trackList.Count;
            int[] types = GetMediaTypes(kinds);
            for (int i = 0; i < count; i++)
            {
                foreach (int type in types)
                {
                    // Exact match on the code. The break adds a track at most once, and results
                    // keep trackList order.
                    if ((int)trackList[i].MediaKind == type)
                    {
                        result.Add(trackList[i]);
                        break;
                    }
                }
            }
            return result.ToArray();
        }

        private bool DeleteDeviceFile(string path)
        {
            bool res = fileMan.DeleteFile(path);
            return res;
        }

        private string GetNewDevicePath(string sourceFile)
        {
            string folder = string.Empty;
            // The argument to RandomFolderName differs for shuffle devices. The file name is
            // redrawn until no file exists at that path, and the source extension is kept.
            if (isShuffle)
            {
                folder = StringTable.Get(14781) + DBUtil.RandomFolderName(3);
            }
            else
            {
                folder = StringTable.Get(14781) + DBUtil.RandomFolderName(49);
            }
            if (!fileMan.IsDirectoryExists(folder))
            {
                bool created = fileMan.CreateDirectory(folder);
            }
            string name = DBUtil.RandomFileName();
            string path = folder + StringTable.Get(554) + name + Path.GetExtension(sourceFile);
            while (fileMan.IsFileExists(path))
            {
                name = DBUtil.RandomFileName();
                path = folder + StringTable.Get(554) + name + Path.GetExtension(sourceFile);
            }
            return folder + StringTable.Get(554) + name + Path.GetExtension(sourceFile);
        }

        private static AbstractMetaFile OpenMetaFile(string name, Stream stream)
        {
            Syromex.PhoneCare.VirtualFileAbstraction file = new Syromex.PhoneCare.VirtualFileAbstraction(name, stream);
            try
            {
                // Unreadable files give null after the error is logged.
                return AbstractMetaFile.Create(file);
            }
            catch (Exception ex)
            {
                Logger.Write(StringTable.Get(693) + ex.Message, LogLevel.Info);
                return null;
            }
        }

        private System.Drawing.Bitmap GetThumbnail(AbstractMetaFile metaFile, string fileName, Stream stream, MediaClass mediaClass)
        {
            System.Drawing.Bitmap bitmap = null;
            if (metaFile != null)
            {
                if (metaFile.Tag.Pictures.Length > 0)
                {
                    // Only the first embedded picture is used.
                    TagLib.IPicture picture = metaFile.Tag.Pictures[0];
                    byte[] data = picture.Data.Data;
                    if (data != null)
                    {
                        if (data.Length > 0)
                        {
                            using (MemoryStream memory = new MemoryStream(data))
                            {
                                using (Image image = Image.FromStream(memory))
                                {
                                    // Copied into a new Bitmap because an Image from
                                    // Image.FromStream needs its stream for its whole life, and
                                    // the memory stream is disposed at the end of this block.
                                    bitmap = new System.Drawing.Bitmap(image);
                                }
                            }
                        }
                    }
                }
                else
                {
                    bitmap = null;
                }
            }

            IThumbnailPhoto thumbnail = null;
            IRemoteMediaInfo mediaInfo = null;
            // The caller's stream position is saved here and restored in finally. Both COM objects
            // are also released there, even if thumbnail extraction throws.
            long position = stream.Position;
            try
            {
                stream.Position = 0L;
                mediaInfo = ServiceHelper.Create();
                // A video frame is only taken when the tag holds no picture: the frame at 3
                // seconds, requested at 480 x 240. The caller owns the returned bitmap, which is
                // null when neither source gives one.
                if (bitmap == null && mediaClass == MediaClass.Video)
                {
                    double seconds = 3d;
                    thumbnail = mediaInfo.GetThumbnail(fileName, new StreamAccess(stream, fileName, false), 480, 240, ThumbnailFormat.Bitmap, ref seconds);
                    using (Image image = UHM.I(thumbnail))
                    {
                        bitmap = new System.Drawing.Bitmap(image);
                    }
                    Utility.C(thumbnail);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(string.Format(StringTable.Get(376), ex.StackTrace), LogLevel.Info);
            }
            finally
            {
                stream.Position = position;
                Utility.C(mediaInfo);
            }
            return bitmap;
        }

        private TagPlaylist[] GetUserPlaylists()
        {
            List<TagPlaylist> result = new List<TagPlaylist>();
            PlaylistRecord record = default(PlaylistRecord);
            foreach (TagPlaylist playlist in playlists)
            {
                // Reset on every pass so a failed lookup does not leave the previous playlist's
                // fields in place. The master playlist, podcast playlists and kinds 34 and 11 are
                // left out.
                record = default(PlaylistRecord);
                int ret = TDB.GetPlaylistInfo(playlist.Id, currentDatabase, out record);
                if (record.Master == 0)
                {
                    if (record.Podcast == 0 && record.Kind != 34 && record.Kind != 11)
                    {
                        result.Add(playlist);
                    }
                }
            }
            return result.ToArray();
        }

        private int[] GetMediaTypes(MediaKind kinds)
        {
            List<int> types = new List<int>();
            // Each flag adds its own codes, some two each. An empty flag set gives an empty array,
            // so the filters using it return nothing.
            if ((kinds & MediaKind.Music) == MediaKind.Music)
            {
                types.Add(1);
            }
            if ((kinds & MediaKind.Movie) == MediaKind.Movie)
            {
                types.Add(2);
            }
            if ((kinds & MediaKind.Podcast) == MediaKind.Podcast)
            {
                types.Add(6);
                types.Add(4);
            }
            if ((kinds & MediaKind.ITunesU) == MediaKind.ITunesU)
            {
                types.Add(16);
                types.Add(2097154);
            }
            if ((kinds & MediaKind.Audiobook) == MediaKind.Audiobook)
            {
                types.Add(8);
            }
            if ((kinds & MediaKind.MusicVideo) == MediaKind.MusicVideo)
            {
                types.Add(32);
                types.Add(35);
            }
            if ((kinds & MediaKind.TVShow) == MediaKind.TVShow)
            {
                types.Add(64);
                types.Add(66);
            }
            return types.ToArray();
        }

        private bool HasContent(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return true;
            }
            bool res = false;
            try
            {
                // Only an existing file of zero bytes gives false. A null or empty path, and any
                // exception such as a missing file, give true.
                res = new FileInfo(path).Length > 0L;
            }
            catch (Exception)
            {
                res = true;
            }
            return res;
        }

        private bool CanCommit()
        {
            return true;
        }

        private void SyncPlaylist(TagPlaylist playlist)
        {
            long id = playlist.Id;
            bool ready = false;
            if (TDB.PlaylistExists(currentDatabase, id))
            {
                long trackId;
                int count;
                if (currentDatabase.GetPlaylistTrackCount(id, out count) == 0)
                {
                    // Removes from the last position down so that each removal does not shift the
                    // positions still to visit.
                    for (int i = count - 1; i >= 0; i--)
                    {
                        if (currentDatabase.GetPlaylistTrackId(id, i, out trackId) == 0)
                        {
                            int ret = currentDatabase.RemovePlaylistTrack(id, trackId);
                        }
                    }
                }
                ready = true;
            }
            else
            {
                // The fifth argument is 1 only for Podcasts playlists. The creation time is stored
                // as Mac time.
                ready = currentDatabase.AddPlaylist(id, 0, 0, 24, playlist.Kind != PlaylistKind.Podcasts ? 0 : 1, 0, 0L, 0, (int)playlist.Kind, 0, (int)DBUtil.ToMacTime(playlist.Created), playlist.Name) == 0;
            }

            if (ready)
            {
                // Podcasts and ITunesU playlists are filled with every track of their kind.
                switch (playlist.Kind)
                {
                    case PlaylistKind.Podcasts:
                        foreach (IMediaTrack track in GetTracks(MediaKind.Podcast))
                        {
                            bool added = TDB.AddTrackToPlaylist(currentDatabase, id, track.Id);
                        }
                        break;
                    case PlaylistKind.ITunesU:
                        foreach (IMediaTrack track in GetTracks(MediaKind.ITunesU))
                        {
                            TDB.AddTrackToPlaylist(currentDatabase, id, track.Id);
                        }
                        break;
                    default:
                        long[] trackIds = playlist.Tracks;
                        foreach (long trackId in trackIds)
                        {
                            bool added = TDB.AddTrackToPlaylist(currentDatabase, id, trackId);
                        }
                        break;
                }
            }
        }

        private bool SaveDatabase(TagDB db)
        {
            try
            {
                using (Stream stream = fileMan.Open(tempPath, FileAccessMode.Write))
                {
                    string id;
                    // hashType comes from the context's LoaderID.
                    if (hashType == 1)
                    {
                        id = DeviceUUID;
                    }
                    else
                    {
                        id = deviceId;
                    }
                    TDB.Save(db, deviceType, id, stream);
                    stream.Close();
                }
                // Signing runs after the using block has closed the stream, so the signature
                // covers the complete file just written. When hashType is 1, both the id written
                // and the signature use DeviceUUID.
                if (hashType == 1)
                {
                    TDB.SignDatabase(tempPath, DeviceUUID);
                }
                // In batch mode only the temp copy is updated.
                if (!batchMode)
                {
                    bool copied = CopyFile(tempPath, databasePath);
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Write(StringTable.Get(16107) + ex.Message, LogLevel.Info);
                return false;
            }
        }

        private bool FlushDatabase()
        {
            bool res = true;
            try
            {
                res = BackupiPodDatabase();
            }
            catch (Exception ex)
            {
                Logger.Write(StringTable.Get(16184) + ex.Message, LogLevel.Info);
                res = false;
            }
            return res;
        }

        private bool GetArtworkId(long trackId, out long artworkId)
        {
            // artworkId stays 0 unless the matching track is a podcast. A non-podcast match or an
            // empty list returns false.
            artworkId = 0L;
            int count = trackList.Count;
            if (count <= 0)
            {
                return false;
            }
            for (int i = 0; i < count; i++)
            {
                if (trackList[i].Id == trackId)
                {
                    if (trackList[i].MediaKind == MediaKind.Podcast)
                    {
                        artworkId = trackList[i].ArtworkId;
                        break;
                    }
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Public functions
        /// <summary>
        /// Set the name of the device
        /// </summary>
        public void SetDeviceName(string name)
        {
            // Renames the master playlist and writes to the device at once, outside any Begin/End
            // group.
            bool res = true;
            if (currentDatabase == null)
            {
                res = InitDB(out currentDatabase);
            }
            if (res)
            {
                long masterId = 0L;
                bool found = TDB.GetMasterPlaylistId(currentDatabase, out masterId);
                bool renamed = TDB.RenamePlaylist(currentDatabase, masterId, name);
                bool saved = SaveDatabase(currentDatabase);
                FlushDatabase();
            }
        }

        /// <summary>
        /// Get the Temp File for device's database
        /// </summary>
        /// <param name="tempFilePath">iTunesDB temp file</param>
        /// <returns></returns>
        public bool CreateDBFile(out string tempFilePath)
        {
            tempFilePath = string.Empty;
            bool res = true;
            try
            {
                if (currentDatabase == null)
                {
                    res = InitDB(out currentDatabase);
                }
                if (!res)
                {
                    res = TDB.CreateDBFromFile(1, deviceType, tempFilePath, DeviceUUID, out currentDatabase);
                    if (!res)
                    {
                        return false;
                    }
                    bool saved = SaveDatabase(currentDatabase);
                }

                string type = deviceType.Trim().ToLower().Replace("_", string.Empty);
                // Same type test as in the constructor. These types also get an AppCaches folder,
                // and its file is written only if missing.
                if (type.Contains(StringTable.Get(2541)) || type.Contains(StringTable.Get(2530)) || type.Contains(StringTable.Get(2552)))
                {
                    string appCachesPath = Path.Combine(deviceContext.RootPath, @"iPod_Control\AppCaches" + "\\");
                    if (!Directory.Exists(appCachesPath))
                    {
                        System.IO.DirectoryInfo dirInfotemp = Directory.CreateDirectory(appCachesPath);
                    }
                    if (!File.Exists(Path.Combine(appCachesPath, "SBAccess.db")))
                    {
                        TDB.TrySaveFile(currentDatabase, appCachesPath, deviceType, deviceContext.ProductSN, deviceContext.LoaderID);
                    }
                }
                tempFilePath = TDB.GetCurrDBFilePath(currentDatabase);
                Logger.Write("Device Database Temp file: " + tempFilePath, LogLevel.Info);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Get the tracks of a playlist
        /// </summary>
        public long[] QueryPlaylistTracks(long playlistId, MediaKind kinds)
        {
            long[] ids = new long[1];
            int count = 0;
            List<long> result = new List<long>();
            bool res = true;
            if (currentDatabase == null)
            {
                res = InitDB(out currentDatabase);
            }
            if (!res)
            {
                // Returns null, not an empty array, when the database cannot be loaded.
                return null;
            }
            int ret = TDB.GetPlaylistTracks(playlistId, currentDatabase, out ids, out count);
            int[] types = GetMediaTypes(kinds);
            for (int i = 0; i < count; i++)
            {
                TagMedia track = FindTrack(ids[i]);
                // Ids in the playlist with no loaded track are dropped.
                if (track == null)
                {
                    continue;
                }
                foreach (int type in types)
                {
                    // Matches when every bit of the track's kind is also set in the code, unlike
                    // the exact match in FilterTracks. For example, kind 2 against code 35 matches
                    // because 2 & 35 = 2, and a kind of 0 matches any code.
                    if ((int)track.MediaKind == ((int)track.MediaKind & type))
                    {
                        result.Add(track.Id);
                        break;
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Count the tracks of the given kinds
        /// </summary>
        public int CountTracks(MediaKind kinds)
        {
            int count = 0;
            int[] types = GetMediaTypes(kinds);
            foreach (int type in types)
            {
                count += TDB.GetTrackCount(currentDatabase, type);
            }
            return count;
        }

        /// <summary>
        /// Count the tracks of the given kinds
        /// </summary>
        public bool GetTrackCount(out int count, MediaKind kinds)
        {
            count = 0;
            if (currentDatabase == null)
            {
                return false;
            }
            int[] types = GetMediaTypes(kinds);
            foreach (int type in types)
            {
                count = count + TDB.GetTrackCount(currentDatabase, type);
            }
            return true;
        }

        /// <summary>
        /// Total size of the tracks of the given kinds
        /// </summary>
        public bool GetTotalSize(out long size, MediaKind kinds)
        {
            size = 0L;
            if (currentDatabase == null)
            {
                return false;
            }
            int count = trackList.Count;
            int[] types = GetMediaTypes(kinds);
            for (int i = 0; i < count; i++)
            {
                foreach (int type in types)
                {
                    if ((int)trackList[i].MediaKind == type)
                    {
                        size = size + ((IMediaTrack)trackList[i]).FileSize;
                        break;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Total size of the tracks of the given kinds
        /// </summary>
        public bool GetTotalSize(out long size, MediaKind kinds, IOperationContext context)
        {
            bool res = GetTotalSize(out size, kinds);
            if (!res)
            {
                context.Message = StringTable.Get(14366);
                context.Status = OperationStatus.Failed;
            }
            else
            {
                context.Status = OperationStatus.Completed;
            }
            context.Complete();
            return res;
        }

        /// <summary>
        /// Record the removal of all tracks of the given kinds
        /// </summary>
        public bool ClearTracks(MediaKind kinds)
        {
            // Only records removal entries in the change log; the database and the track list are
            // not changed here.
            IMediaTrack[] tracks = GetTracks(kinds);
            // Returns false when GetTracks yields null.
            if (tracks == null)
            {
                return false;
            }
            foreach (IMediaTrack track in tracks)
            {
                ChangeEntry entry = new ChangeEntry();
                entry.Set(StringTable.Get(14393), StringTable.Get(14412));
                entry.Add(StringTable.Get(14437), track.Id);
                int index = changeLog.Add(entry);
            }
            return true;
        }

        /// <summary>
        /// Record the removal of all tracks of the given kinds
        /// </summary>
        public bool ClearTracks(MediaKind kinds, IOperationContext context)
        {
            try
            {
                Begin();
                bool cleared = ClearTracks(kinds);
                // Registered so the outermost End completes the context with the commit result.
                bool added = AddCommitingContext(context);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Write(StringTable.Get(14444) + ex.Message, LogLevel.Info);
                return false;
            }
            finally
            {
                End();
            }
        }

        /// <summary>
        /// Tracks of the given media class
        /// </summary>
        public IMediaTrack[] GetTracks(MediaClass mediaClass)
        {
            // Both flags give every track and one flag gives that list; neither gives null.
            if ((mediaClass & MediaClass.Audio) == MediaClass.Audio && (mediaClass & MediaClass.Video) == MediaClass.Video)
            {
                return trackList.ToArray();
            }
            if ((mediaClass & MediaClass.Video) == MediaClass.Video)
            {
                return videoTracks.ToArray();
            }
            if ((mediaClass & MediaClass.Audio) == MediaClass.Audio)
            {
                return audioTracks.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Tracks of the given kinds
        /// </summary>
        public IMediaTrack[] GetTracks(MediaKind kinds)
        {
            Logger.Write(StringTable.Get(14495), LogLevel.Info);
            return FilterTracks(kinds);
        }

        /// <summary>
        /// Track with the given id
        /// </summary>
        public IMediaTrack GetTrack(long id)
        {
            foreach (IMediaTrack track in trackList)
            {
                if (track.Id == id)
                {
                    return track;
                }
            }
            return null;
        }

        /// <summary>
        /// Update the information of a track
        /// </summary>
        public bool UpdateTrack(IMediaTrack track, IOperationContext context)
        {
            try
            {
                Begin();
                if (currentDatabase != null)
                {
                    // Keeps artwork out of this commit. End in the finally block runs before
                    // syncArtwork is set back, so BackupiPodDatabase skips the artwork copy for
                    // this change. Only the name is mirrored into the cached track list.
                    syncArtwork = false;
                    bool updated = TDB.UpdateTrack(currentDatabase, track);
                    if (updated)
                    {
                        int index = trackList.FindIndex(t => t.Id == track.Id);
                        if (index >= 0)
                        {
                            trackList[index].Name = track.Name;
                        }
                    }
                }
                return AddCommitingContext(context);
            }
            catch (Exception ex)
            {
                Logger.Write(StringTable.Get(14530) + ex.Message, LogLevel.Info);
                return false;
            }
            finally
            {
                End();
                syncArtwork = true;
            }
        }

        /// <summary>
        /// Remove a track from the device
        /// </summary>
        public bool RemoveTrack(long id, IOperationContext context)
        {
            Logger.Write(StringTable.Get(14589), LogLevel.Info);
            try
            {
                Begin();
                IMediaTrack track = GetTrack(id);
                // An unknown id changes nothing, yet the context is still registered and completed
                // by End.
                if (currentDatabase != null && track != null)
                {
                    // Order: database record, shuffle record, artwork, device file, cached entry,
                    // membership in every playlist, then purge.
                    TDB.DeleteTrack(currentDatabase, id);
                    if (isShuffle)
                    {
                        bool removed = ShuffleDBHelper.RemoveTrack(shuffleDatabase, track);
                    }
                    if (fileMan.IsFileExists(ipodArtDbPath))
                    {
                        if (artworkFiles != null)
                        {
                            // Artwork is removed only when artworkFiles holds at least two names,
                            // the same rule AddTrack uses.
                            if (artworkFiles.Length > 1)
                            {
                                bool artRemoved = ArtworkHelper.RemoveArtwork(artworkFiles, artworkDb, track.Id, 0, tempArtPath);
                            }
                        }
                    }
                    bool deleted = DeleteDeviceFile(track.FilePath);
                    int index = trackList.FindIndex(t => t.Id == id);
                    if (index >= 0)
                    {
                        audioTracks.Remove(trackList[index]);
                        videoTracks.Remove(trackList[index]);
                        trackList.RemoveAt(index);
                    }
                    int count;
                    if (currentDatabase.GetPlaylistCount(out count) == 0)
                    {
                        for (index = 0; index < count; index++)
                        {
                            long playlistId;
                            if (currentDatabase.GetPlaylistId(index, out playlistId) == 0)
                            {
                                bool removed = TDB.RemoveTrackFromPlaylist(currentDatabase, playlistId, id);
                            }
                        }
                    }
                    TDB.PurgeTrack(currentDatabase, id);
                }
                return AddCommitingContext(context);
            }
            catch (Exception ex)
            {
                Logger.Write(StringTable.Get(14624) + ex.Message, LogLevel.Info);
                return false;
            }
            finally
            {
                End();
            }
        }

        /// <summary>
        /// Copy a track from the device
        /// </summary>
        public bool DownloadTrack(long id, IMediaTarget target, IOperationContext context)
        {
            IMediaTrack track = GetTrack(id);
            if (track != null)
            {
                if (fileMan.IsFileExists(track.FilePath))
                {
                    using (Stream source = fileMan.Open(track.FilePath, FileAccessMode.Read))
                    {
                        using (Stream dest = target.OpenWrite(FileOptions.SequentialScan))
                        {
                            // Copied in 1 MiB (1048576-byte) chunks.
                            StreamCopier copier = new StreamCopier(source, dest, context, null, 1048576);
                            copier.Run();
                            return true;
                        }
                    }
                }
                context.Message = StringTable.Get(14687);
                context.Status = OperationStatus.Failed;
            }
            else
            {
                context.Message = StringTable.Get(14734);
                context.Status = OperationStatus.Failed;
            }
            context.Complete();
            return false;
        }

        /// <summary>
        /// New track id
        /// </summary>
        public bool GetNewTrackId(out long id)
        {
            id = DBUtil.NewPersistentId();
            return true;
        }

        /// <summary>
        /// Add a track to the device
        /// </summary>
        public bool AddTrack(long id, string title, string fileName, string devicePath, IMediaSource source, MediaKind kind, IOperationContext context)
        {
            try
            {
                Begin();
                Logger.Write(StringTable.Get(14822), LogLevel.Info);
                if (source == null)
                {
                    // Early returns inside the try still reach End through the finally block.
                    context.Status = OperationStatus.Failed;
                    context.Complete();
                    return false;
                }
                System.Drawing.Bitmap thumbnail;
                TagMedia track = new TagMedia();
                track.Id = id;
                using (Stream stream = source.OpenRead(FileOptions.RandomAccess))
                {
                    List<string> paths = new List<string>();
                    if (!VXF.I(track, fileName, stream, kind, deviceContext.RootPath, paths, out thumbnail))
                    {
                        context.Status = OperationStatus.Failed;
                        context.Complete();
                        return false;
                    }
                    string folderPath, folderName;
                    if (!string.IsNullOrEmpty(devicePath))
                    {
                        if (fileMan.IsFileExists(devicePath))
                        {
                            // A caller-supplied path is used only when it exists on the device and
                            // lies under the root, compared case-insensitively. The location is
                            // the parent folder name joined to the file name. For a path ending in
                            // "\F12\X.mp3" the folder name is "F12".
                            if (devicePath.ToLower().Contains(deviceContext.RootPath.ToLower()))
                            {
                                track.FilePath = devicePath;
                                folderPath = Path.GetDirectoryName(devicePath);
                                folderName = Path.GetFileNameWithoutExtension(folderPath);
                                track.Location = folderName + StringTable.Get(554) + fileName;
                                paths.Add(track.Location);
                            }
                        }
                    }
                    DriveInfo drive = new DriveInfo(ipodRootPath);
                    // Requires more free space than the file size plus 1 MiB. For a 5,000,000-byte
                    // file the drive needs more than 6,048,576 bytes free.
                    if (drive.AvailableFreeSpace - 1048576L <= ((IMediaTrack)track).FileSize)
                    {
                        context.Status = OperationStatus.Failed;
                        context.Complete();
                        return false;
                    }
                    // The track takes the next free index and joins the list before its database
                    // record is written. End removes it again if the operation is cancelled.
                    track.Index = nextIndex;
                    trackList.Add(track);
                    nextIndex++;
                    if (track.MediaKind == MediaKind.ITunesU || track.MediaKind == MediaKind.Podcast)
                    {
                        bool added = TDB.AddToSpecialPlaylists(currentDatabase, playlists, track, dbVersion);
                    }
                    int artworkId = 0;
                    int artworkSize = 0;
                    if (fileMan.IsFileExists(artDbPath) && thumbnail != null && artworkFiles != null)
                    {
                        if (artworkFiles.Length > 1)
                        {
                            // For example, a 320 x 320 thumbnail gives 102399. Artwork is only
                            // added when the temp artwork database exists and artworkFiles holds
                            // at least two names; otherwise the id and size stay 0.
                            artworkSize = thumbnail.Height * thumbnail.Width - 1;
                            artworkId = ArtworkHelper.GetNextArtworkId(artworkDb);
                            bool artAdded = ArtworkHelper.AddArtwork(artworkFiles, artworkDb, thumbnail, track.Id, artworkId, tempArtPath);
                        }
                    }
                    track.ArtworkId = artworkId;
                    track.ArtworkSize = artworkSize;
                    if (currentDatabase != null)
                    {
                        TDB.AddTrack(currentDatabase, track, kind, track.ArtworkId, track.ArtworkSize, dbVersion);
                        bool inMaster = TDB.AddToMasterPlaylist(currentDatabase, track.Id);
                        if (isShuffle)
                        {
                            bool shuffleAdded = ShuffleDBHelper.AddTrack(shuffleDatabase, track);
                        }
                    }
                    // The file itself is copied later in End, from source to track.FilePath,
                    // unless a file already exists there. The thumbnail passes to the commit item,
                    // which disposes it.
                    return AddCommitingContext(track.Id, track.Id.ToString(), track.FilePath, source, thumbnail, context);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(string.Format(StringTable.Get(14857), ex.StackTrace), LogLevel.Info);
                return false;
            }
            finally
            {
                End();
            }
        }

        /// <summary>
        /// Map a track id
        /// </summary>
        public bool MapTrackId(long id, out long result)
        {
            result = id;
            return true;
        }

        /// <summary>
        /// Playlists of the device
        /// </summary>
        public IPlaylist[] GetPlaylists()
        {
            Logger.Write(StringTable.Get(14938), LogLevel.Info);
            return GetUserPlaylists();
        }

        /// <summary>
        /// Playlist with the given id
        /// </summary>
        public IPlaylist GetPlaylist(long id)
        {
            for (int i = 0; i < playlists.Count; i++)
            {
                if (id == playlists[i].Id)
                {
                    return playlists[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Tracks of a playlist
        /// </summary>
        public long[] GetPlaylistTracks(long playlistId, MediaKind kinds)
        {
            Logger.Write(StringTable.Get(14979), LogLevel.Info);
            return QueryPlaylistTracks(playlistId, kinds);
        }

        /// <summary>
        /// Create a playlist
        /// </summary>
        public bool CreatePlaylist(string name, out IPlaylist playlist, IOperationContext context)
        {
            try
            {
                Begin();
                long id = DBUtil.NewPersistentId();
                playlist = new Playlist(id, name, string.Empty, DateTime.Now, DateTime.Now, false, false, false, null, null, PlaylistKind.Normal);
                IPlaylist created = playlist;
                if (currentDatabase != null)
                {
                    TDB.AddPlaylist(currentDatabase, created);
                }
                return AddCommitingContext(context);
            }
            catch (Exception ex)
            {
                Logger.Write(StringTable.Get(15030) + ex.Message, LogLevel.Info);
                playlist = null;
                return false;
            }
            finally
            {
                End();
            }
        }

        /// <summary>
        /// Create a playlist
        /// </summary>
        public bool CreatePlaylist(long id, string name, out IPlaylist playlist, IOperationContext context)
        {
            try
            {
                Begin();
                playlist = new Playlist(id, name, string.Empty, DateTime.Now, DateTime.Now, false, false, false, null, null, PlaylistKind.Normal);
                IPlaylist created = playlist;
                if (currentDatabase != null)
                {
                    bool added = TDB.AddPlaylist(currentDatabase, created);
                }
                return AddCommitingContext(context);
            }
            catch (Exception ex)
            {
                Logger.Write(StringTable.Get(15030) + ex.Message, LogLevel.Info);
                playlist = null;
                return false;
            }
            finally
            {
                End();
            }
        }

        /// <summary>
        /// Delete a playlist
        /// </summary>
        public bool DeletePlaylist(long id, IOperationContext context)
        {
            try
            {
                Begin();
                if (currentDatabase != null)
                {
                    TDB.DeletePlaylist(currentDatabase, id);
                }
                return AddCommitingContext(context);
            }
            catch (Exception ex)
            {
                Logger.Write(StringTable.Get(15093) + ex.Message, LogLevel.Info);
                return false;
            }
            finally
            {
                End();
            }
        }

        /// <summary>
        /// Rename a playlist
        /// </summary>
        public bool RenamePlaylist(long id, string name, IOperationContext context)
        {
            try
            {
                Begin();
                if (currentDatabase != null)
                {
                    bool renamed = TDB.RenamePlaylist(currentDatabase, id, name);
                }
                return AddCommitingContext(context);
            }
            catch (Exception ex)
            {
                Logger.Write(StringTable.Get(15162) + ex.Message, LogLevel.Info);
                return false;
            }
            finally
            {
                End();
            }
        }

        /// <summary>
        /// Add a track to a playlist
        /// </summary>
        public bool AddTrackToPlaylist(long playlistId, long trackId, IOperationContext context)
        {
            try
            {
                Begin();
                if (currentDatabase != null)
                {
                    // A locked playlist is left unchanged, but the context is still registered and
                    // reported as committed.
                    if (!TDB.IsLockedPlaylist(currentDatabase, playlistId))
                    {
                        bool added = TDB.AddTrackToPlaylist(currentDatabase, playlistId, trackId);
                    }
                }
                return AddCommitingContext(context);
            }
            catch (Exception ex)
            {
                Logger.Write(StringTable.Get(15227) + ex.Message, LogLevel.Info);
                return false;
            }
            finally
            {
                End();
            }
        }

        /// <summary>
        /// Remove a track from a playlist
        /// </summary>
        public bool RemoveTrackFromPlaylist(long playlistId, long trackId, IOperationContext context)
        {
            try
            {
                Begin();
                if (currentDatabase != null)
                {
                    TDB.RemoveTrackFromPlaylist(currentDatabase, playlistId, trackId);
                }
                return AddCommitingContext(context);
            }
            catch (Exception ex)
            {
                Logger.Write(StringTable.Get(15304) + ex.Message, LogLevel.Info);
                return false;
            }
            finally
            {
                End();
            }
        }

        /// <summary>
        /// Media kinds supported by the device
        /// </summary>
        public MediaKind GetSupportedKinds()
        {
            string type = deviceType.ToLower();
            // The first match wins, so the order of these checks matters. Unmatched types support
            // music only.
            if (type.Contains(StringTable.Get(1252)) || type.Contains(StringTable.Get(2611)) || type.Contains(StringTable.Get(2600)))
            {
                return MediaKind.Music | MediaKind.Podcast | MediaKind.Audiobook;
            }
            if (type.Contains(StringTable.Get(2541)) || type.Contains(StringTable.Get(2552)) || type.Contains(StringTable.Get(2563)))
            {
                return MediaKind.Music | MediaKind.Movie | MediaKind.Podcast | MediaKind.Audiobook | MediaKind.ITunesU | MediaKind.MusicVideo | MediaKind.TVShow;
            }
            if (type.Contains(StringTable.Get(5254)) || type.Contains(StringTable.Get(2729)))
            {
                return MediaKind.Music | MediaKind.Movie | MediaKind.Podcast | MediaKind.Audiobook | MediaKind.MusicVideo | MediaKind.TVShow;
            }
            return MediaKind.Music;
        }

        /// <summary>
        /// Refresh all device information.
        /// </summary>
        public bool Refresh(IOperationContext context)
        {
            return Refresh(false, context);
        }

        /// <summary>
        /// Refresh all device information.
        /// </summary>
        /// <param name="force">refresh even if refreshed a moment ago</param>
        /// <param name="context">current operation context</param>
        /// <returns>True for success, False for failed</returns>
        public bool Refresh(bool force, IOperationContext context)
        {
            ProgressContext progress = null;
            try
            {
                Logger.Write(StringTable.Get(15391), LogLevel.Info);
                if (context != null)
                {
                    progress = new ProgressContext(context, 5);
                }
                if (context != null)
                {
                    // A failed progress step ends the call as Failed before any device access.
                    if (!ProgressHelper.Step(context, 30, 50))
                    {
                        context.Status = OperationStatus.Failed;
                        context.Complete();
                        return false;
                    }
                }
                // The && binds tighter than the ||s, so force only bypasses the 5-second throttle.
                // Pending commits or an unfinished restore skip the reload even when forced, which
                // keeps uncommitted in-memory edits from being replaced by the device copy.
                // Subtracting TickCount values stays correct across its wrap because int
                // arithmetic is unchecked by default.
                if (!force && Environment.TickCount - lastRefreshTime < DEVICE_TIMEOUT || HasPendingCommits || !restoreDone)
                {
                    lastRefreshTime = Environment.TickCount;
                    if (context != null)
                    {
                        context.Status = OperationStatus.Completed;
                        context.Complete();
                    }
                    return true;
                }
                if (context != null)
                {
                    if (!ProgressHelper.Step(context, 60, 80))
                    {
                        context.Status = OperationStatus.Failed;
                        context.Complete();
                        return false;
                    }
                }
                lastRefreshTime = Environment.TickCount;

                bool loaded = false;
                bool restored = RestoreDatabase(true);
                if (fileMan.IsFileExists(tempPath))
                {
                    // The old database is closed and all cached lists are cleared before
                    // reloading, so no track from the previous load survives.
                    if (currentDatabase != null)
                    {
                        TDB.Close(currentDatabase);
                        currentDatabase = null;
                        trackList.Clear();
                        audioTracks.Clear();
                        videoTracks.Clear();
                        playlists.Clear();
                    }
                    loaded = InitDB(out currentDatabase);
                    if (loaded)
                    {
                        LoadTracks();
                        LoadPlaylists();
                        // With no tracks left, the cached artwork files in the temp folder are
                        // deleted.
                        if (trackList.Count <= 0 && artworkFiles != null)
                        {
                            if (artworkFiles.Length > 1)
                            {
                                foreach (string file in artworkFiles)
                                {
                                    string path = Path.Combine(tempArtPath, file);
                                    bool deleted = fileMan.DeleteFile(path);
                                }
                            }
                        }
                    }
                }
                if (!loaded)
                {
                    Logger.Write(StringTable.Get(15418), LogLevel.Info);
                    if (progress != null)
                    {
                        progress.Status = OperationStatus.Failed;
                        progress.ErrorCode = 1;
                        progress.Message = StringTable.Get(15485);
                        progress.Finish();
                    }
                    return false;
                }

                if (fileMan.IsFileExists(tempPath3) && isShuffle)
                {
                    bool shuffleLoaded = ShuffleDBHelper.Load(tempPath3, out shuffleDatabase);
                    if (!shuffleLoaded)
                    {
                        Logger.Write(StringTable.Get(15540), LogLevel.Info);
                        if (progress != null)
                        {
                            progress.Status = OperationStatus.Failed;
                            progress.ErrorCode = 1;
                            progress.Message = StringTable.Get(15605);
                            progress.Finish();
                        }
                        return false;
                    }
                }

                // Artwork handling is skipped when dbVersion lies in 128..133 inclusive.
                if (dbVersion < 128 || dbVersion > 133)
                {
                    // Runs unless the device artwork database exists with zero length. HasContent
                    // treats a null, empty or unreadable path as having content.
                    if (!fileMan.IsFileExists(ipodArtDbPath) || HasContent(ipodArtDbPath))
                    {
                        if (artworkDb != null)
                        {
                            // ArtworkDB is a COM object, so the previous wrapper is released
                            // before a new one replaces it.
                            Marshal.ReleaseComObject(artworkDb);
                        }
                        artworkDb = new ArtworkDB();
                        Logger.Write(StringTable.Get(15678), LogLevel.Info);
                        bool created = ArtworkHelper.Create(artworkDb, dbVersion);
                        if (created)
                        {
                            if (!Directory.Exists(ipodArtPath))
                            {
                                DirectoryInfo dirInfo = Directory.CreateDirectory(ipodArtPath);
                            }
                            // The freshly created database is written to the device and then read
                            // back into the temp copy, so both hold the same bytes.
                            using (Stream stream = fileMan.Open(ipodArtDbPath, FileAccessMode.Write))
                            {
                                bool saved = ArtworkHelper.Save(artworkDb, stream);
                            }
                            using (Stream stream = fileMan.Open(ipodArtDbPath, FileAccessMode.Read))
                            {
                                bool copied = FileHelper.SaveStream(fileMan, artDbPath, stream);
                            }
                        }
                        else if (artworkDb != null)
                        {
                            Marshal.ReleaseComObject(artworkDb);
                            artworkDb = null;
                        }
                    }
                    if (fileMan.IsFileExists(artDbPath))
                    {
                        Logger.Write(StringTable.Get(15745), LogLevel.Info);
                        using (Stream stream = fileMan.Open(artDbPath, FileAccessMode.Read))
                        {
                            // Files of four bytes or less are not loaded. A failed load clears
                            // syncArtwork, which makes GetArtwork fail and keeps artwork out of
                            // BackupiPodDatabase.
                            if (stream.Length > 4L)
                            {
                                byte[] buffer = new byte[stream.Length];
                                int read = stream.Read(buffer, 0, (int)stream.Length);
                                if (artworkDb != null)
                                {
                                    int released = Marshal.ReleaseComObject(artworkDb);
                                }
                                artworkDb = new ArtworkDB();
                                int result = artworkDb.Load(buffer, buffer.Length);
                                if (result == 0)
                                {
                                    syncArtwork = true;
                                    ArtworkHelper.SaveCache(buffer, artCachePath);
                                }
                                else
                                {
                                    syncArtwork = false;
                                }
                                // The artwork file list is built once per instance; after the
                                // first success artworkChecked stays true.
                                if (!artworkChecked)
                                {
                                    artworkChecked = RefreshArtworkFiles();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(StringTable.Get(15810) + ex.Message, LogLevel.Info);
                if (context != null)
                {
                    context.Status = OperationStatus.Failed;
                    context.ErrorCode = 1;
                    context.Message = StringTable.Get(15881);
                    context.Complete();
                }
                return false;
            }
            lastRefreshTime = Environment.TickCount;
            if (context != null)
            {
                context.Status = OperationStatus.Completed;
                context.Complete();
            }
            return true;
        }

        /// <summary>
        /// Begin a group of changes
        /// </summary>
        public void Begin()
        {
            // Logs only when the outermost group begins.
            beginCount++;
            if (beginCount == 1)
            {
                Logger.Write(StringTable.Get(15928), LogLevel.Important);
            }
        }

        /// <summary>
        /// End a group of changes and write them to the device
        /// </summary>
        public void End()
        {
            // Begin and End nest as a counter, and only the End that brings the depth back to zero
            // commits. An End with no matching Begin is ignored, so the depth never goes negative.
            if (beginCount > 0)
            {
                beginCount--;
                if (beginCount == 0)
                {
                    if (HasPendingCommits)
                    {
                        try
                        {
                            // Media files are copied to the device before the database is saved
                            // below, so the saved database only lists files already written. An
                            // item whose target already exists is not copied again.
                            foreach (CreateFileContextEx item in commitingContexts2)
                            {
                                // Every copy item is marked Completed up front. A cancelled one is
                                // switched to Cancelled and its track is taken out of the database
                                // and the track list. A failed flush later turns either status
                                // into Failed.
                                item.Context.Status = OperationStatus.Completed;
                                if (item.Context.IsCancelled)
                                {
                                    item.Context.Status = OperationStatus.Cancelled;
                                    item.Context.Message = string.Empty;
                                    bool deleted = TDB.DeleteTrack(currentDatabase, item.Id);
                                    int index = trackList.FindIndex(t => t.Id == item.Id);
                                    if (index >= 0)
                                    {
                                        trackList.RemoveAt(index);
                                    }
                                }
                                else if (!fileMan.IsFileExists(item.MediaLocation))
                                {
                                    using (Stream source = item.Source.OpenRead(FileOptions.SequentialScan))
                                    {
                                        using (Stream dest = fileMan.Open(item.MediaLocation, FileAccessMode.Write))
                                        {
                                            StreamCopier copier = new StreamCopier(source, dest, item.Context, null, 1048576, false);
                                            copier.Run();
                                        }
                                    }
                                }
                            }
                            if (isShuffle)
                            {
                                // Shuffle commits do not sync artwork. The shuffle database is
                                // written to its temp copy, which BackupiPodDatabase then copies
                                // to the device.
                                syncArtwork = false;
                                if (shuffleDatabase != null)
                                {
                                    using (Stream stream = fileMan.Open(tempPath3, FileAccessMode.Write))
                                    {
                                        bool saved = ShuffleDBHelper.Save(shuffleDatabase, stream);
                                    }
                                }
                            }
                            if (currentDatabase != null)
                            {
                                LoadPlaylists();
                                // Iterates a copy because SyncPlaylist changes the database the
                                // playlist list was read from. Clean playlists are skipped, except
                                // ITunesU and Podcasts playlists, which are always rebuilt.
                                foreach (TagPlaylist playlist in playlists.ToArray())
                                {
                                    if (!playlist.IsDirty)
                                    {
                                        if (playlist.Kind != PlaylistKind.ITunesU)
                                        {
                                            if (playlist.Kind != PlaylistKind.Podcasts)
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                    SyncPlaylist(playlist);
                                }
                                // The artwork database is written to its temp copy only when the
                                // device already has one.
                                if (fileMan.IsFileExists(ipodArtDbPath))
                                {
                                    using (Stream stream = fileMan.Open(artDbPath, FileAccessMode.Write))
                                    {
                                        ArtworkHelper.Save(artworkDb, stream);
                                    }
                                }
                                bool saved = SaveDatabase(currentDatabase);
                                // In batch mode the database stays in the temp folder and saved
                                // keeps the save's result; EndBatch does the flush.
                                if (saved && !batchMode)
                                {
                                    saved = FlushDatabase();
                                }
                                foreach (CreateFileContext item in commitingContexts)
                                {
                                    // Plain contexts get Completed or Failed from the save
                                    // and flush result. Copy items keep the status set above
                                    // unless the save or flush failed.
                                    item.Context.Status = !saved ? OperationStatus.Failed : OperationStatus.Completed;
                                    item.Context.Complete();
                                }
                                foreach (CreateFileContext item in commitingContexts2)
                                {
                                    item.Context.Status = !saved ? OperationStatus.Failed : item.Context.Status;
                                    item.Context.Complete();
                                }
                                Logger.Write(StringTable.Get(15981), LogLevel.Info);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Write(StringTable.Get(16042) + ex.Message, LogLevel.Info);
                        }
                        finally
                        {
                            // The lists are cleared even after an exception, so HasPendingCommits
                            // turns false and Refresh can reload again. The thumbnails belong to
                            // the commit items and are disposed here.
                            commitingContexts.Clear();
                            foreach (CreateFileContextEx item in commitingContexts2)
                            {
                                if (item.Thumbnail != null)
                                {
                                    item.Thumbnail.Dispose();
                                }
                            }
                            commitingContexts2.Clear();
                        }
                    }
                }
            }
        }

        public void Suspend()
        {
        }

        public void Resume()
        {
        }

        /// <summary>
        /// Keep the changes in the temp files until EndBatch
        /// </summary>
        public bool BeginBatch()
        {
            // From now on SaveDatabase updates only the temp copy and End skips FlushDatabase,
            // until EndBatch.
            batchMode = true;
            return true;
        }

        /// <summary>
        /// Write the changes kept since BeginBatch to the device
        /// </summary>
        public bool EndBatch()
        {
            batchMode = false;
            // Copies everything held in the temp folder to the device in one pass.
            return FlushDatabase();
        }

        /// <summary>
        /// New id for a track of the given kinds
        /// </summary>
        public bool GetNewId(out long id, MediaKind kinds)
        {
            id = DBUtil.NewPersistentId();
            return true;
        }

        /// <summary>
        /// Map an id
        /// </summary>
        public bool MapId(long id, MediaKind kinds, out long result)
        {
            result = id;
            return true;
        }

        /// <summary>
        /// New playlist id
        /// </summary>
        public bool GetNewPlaylistId(out long id)
        {
            id = DBUtil.NewPersistentId();
            return true;
        }

        /// <summary>
        /// Map a playlist id
        /// </summary>
        public bool MapPlaylistId(long id, out long result)
        {
            result = id;
            return true;
        }

        /// <summary>
        /// Copy the artwork of a track from the device
        /// </summary>
        public bool GetArtwork(long id, IMediaTarget target, int width, int height, IOperationContext context)
        {
            if (!fileMan.IsFileExists(ipodArtDbPath))
            {
                context.Status = OperationStatus.Failed;
                context.Message = StringTable.Get(16289);
                Logger.Write(context.Message, LogLevel.Info);
                context.Complete();
                return false;
            }
            // Artwork is served only after a successful artwork load and while no restore is
            // copying files.
            if (artworkDb == null || !syncArtwork || !restoreDone)
            {
                context.Status = OperationStatus.Failed;
                context.Message = StringTable.Get(16289);
                Logger.Write(context.Message, LogLevel.Info);
                context.Complete();
                return false;
            }
            int count = 0;
            ArtworkEntry[] artworks = ArtworkHelper.GetArtworks(320, artworkDb, id, 0, tempArtPath, out count);
            if (artworks == null || artworks.Length == 0)
            {
                context.Status = OperationStatus.Failed;
                context.Message = StringTable.Get(16352);
                context.Complete();
                return false;
            }
            bool res = false;
            ArtworkEntry artwork = ArtworkHelper.FindArtwork(height, width, artworks);
            if (artwork == null)
            {
                context.Status = OperationStatus.Failed;
                context.Message = StringTable.Get(16352);
                context.Complete();
                return false;
            }
            if (fileMan.IsFileExists(artwork.ArtworkFilePath))
            {
                // Up to three attempts, 200 ms apart; stops at the first success.
                for (int i = 0; i < 3; i++)
                {
                    using (Stream source = fileMan.Open(artwork.ArtworkFilePath, FileAccessMode.Read))
                    {
                        using (Stream dest = target.OpenWrite(FileOptions.SequentialScan))
                        {
                            res = ArtworkHelper.ExtractArtwork(artwork, source, dest, context);
                        }
                    }
                    if (res)
                    {
                        break;
                    }
                    Thread.Sleep(200);
                }
            }
            context.Status = res ? OperationStatus.Completed : OperationStatus.Failed;
            context.Complete();
            return res;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Whether changes wait to be written to the device
        /// </summary>
        public bool HasPendingCommits
        {
            get
            {
                // Either kind of commit item counts; while any exist, Refresh does not reload.
                return commitingContexts.Count > 0 || commitingContexts2.Count > 0;
            }
        }

        /// <summary>
        /// Current database
        /// </summary>
        public TagDB Database
        {
            get
            {
                return currentDatabase;
            }
        }

        /// <summary>
        /// Unique id of the device
        /// </summary>
        public string DeviceUUID
        {
            get
            {
                // Lowercased every time, so the saved id and the signature use the same casing.
                return deviceContext.DeviceUUID.ToLower();
            }
        }

        /// <summary>
        /// Family of the device
        /// </summary>
        public DeviceFamily Family
        {
            get
            {
                return DeviceFamily.IPod;
            }
        }
        #endregion
    }
}
