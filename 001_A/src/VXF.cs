using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using Syromex.DataBase;
using Syromex.Multimedia;
using Syromex.Multimedia.MediaInfo;
using Syromex.Multimedia.MetaTags;
using Logger = A.OUK;
using LogLevel = A.NUK;
using IMediaInfo = Syromex.Multimedia.MediaInfo.IMediaInfo;
using Utility = Syromex.Multimedia.MediaInfo.Utility;

namespace A
{
    static internal class VXF
    {
        #region Methods

        #region Static Methods

        /// <summary>
        /// Returns false and leaves item untouched when neither the tag reader nor the media info
        /// service yields data. Otherwise it fills item, reserves a location in usedLocations and
        /// returns true, even when artwork stays null. Failures of the service and of artwork
        /// loading are only logged.
        /// </summary>
        public static bool I(WXF item, string path, Stream stream, XYF category, string rootFolder, List<string> usedLocations, out Bitmap artwork)
        {
            Stopwatch watch = new Stopwatch();
            YXF.I(watch);

            artwork = null;

            // Saved so that every reader below can put the stream back where the caller left it.
            long position = stream.Position;

            AbstractMetaFile metaFile = YXF.I(path, stream);
            stream.Position = position;

            IMediaInfo mediaInfo = null;

            // The service is consulted only when tags are missing or describe video, so tagged
            // audio is handled from tags alone.
            if (metaFile == null || ((metaFile.Properties.MediaTypes & TagLib.MediaTypes.Video) == TagLib.MediaTypes.Video))
            {
                IRemoteMediaInfo remoteInfo = null;
                try
                {
                    remoteInfo = ServiceHelper.Create();
                    IMediaInfo info = remoteInfo.GetMediaInfo(path, new StreamAccess(stream, path, false), MediaInfoOptions.MIO_None, MediaInfoFlags.MF_VideoInfo | MediaInfoFlags.MF_AudioInfo | MediaInfoFlags.MF_GeneralInfo);
                    if (info != null)
                    {
                        mediaInfo = new IMediaMediaInfoWraper(info);
                        Utility.C(info);
                    }
                }
                catch (Exception ex)
                {
                    // A service failure is logged with its stack trace and treated like an empty
                    // result.
                    Logger.I(string.Format(WDG.I(376), ex.StackTrace), LogLevel.Error);
                }
                finally
                {
                    stream.Position = position;
                    Utility.C(remoteInfo);
                }
            }

            YXF.I(watch, StringHelper.Concat(WDG.I(431), Path.GetFileName(path)));
            YXF.I(watch);

            if (metaFile != null || mediaInfo != null)
            {
                ((AZF)item).GZ = stream.Length;
                VXF.FillProperties(item, path, metaFile, mediaInfo, category);

                item.BaseLocationId = 1;
                // The location is a relative path made of a random two-digit folder and a
                // four-letter name, unique within usedLocations.
                item.Location = VXF.CreateLocation(Path.GetExtension(path), usedLocations);
                // Any '/' in the prefixed location becomes the platform separator before it is
                // joined to rootFolder, which gives the local target path NC.
                item.NC = Path.Combine(rootFolder, StringHelper.Concat(WDG.I(442), item.Location).Replace('/', Path.DirectorySeparatorChar));

                string directory = Path.GetDirectoryName(item.NC);
                // The target folder has to exist before a file can be written into it.
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                try
                {
                    // Reads item.AD, so FillProperties must have run first.
                    artwork = VXF.GetArtwork(metaFile, path, stream, item.AD);
                }
                catch (Exception ex)
                {
                    Logger.I(string.Format(WDG.I(481), ex.StackTrace), LogLevel.Error);
                }

                YXF.I(watch, WDG.I(532));

                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Returns the first embedded picture, decoded into a new Bitmap. When there is none and
        /// mediaType is exactly YYF.AB, it asks the remote service for a 480 by 240 thumbnail
        /// instead. Returns null when both fail. Errors decoding the embedded picture reach the
        /// caller, while service errors are logged.
        /// </summary>
        private static Bitmap GetArtwork(AbstractMetaFile metaFile, string path, Stream stream, YYF mediaType)
        {
            Bitmap artwork = null;

            if (metaFile != null)
            {
                if (metaFile.Tag.Pictures.Length > 0)
                {
                    TagLib.IPicture picture = metaFile.Tag.Pictures[0];
                    byte[] data = picture.Data.Data;
                    if (data != null && data.Length > 0)
                    {
                        using (MemoryStream pictureStream = new MemoryStream(data))
                        {
                            using (Image image = Image.FromStream(pictureStream))
                            {
                                // Copying into a new Bitmap lets the Image and its MemoryStream be
                                // disposed; an Image loaded from a stream needs that stream to
                                // stay open.
                                artwork = new Bitmap(image);
                            }
                        }
                    }
                }
            }

            IRemoteMediaInfo remoteInfo = null;

            long position = stream.Position;

            try
            {
                // The service reads the file from its start, and the caller's position is restored
                // in finally.
                stream.Position = 0L;
                remoteInfo = ServiceHelper.Create();

                // The match is exact: a type carrying both the AB and Z bits gets no thumbnail.
                if (artwork == null && mediaType == YYF.AB)
                {
                    double thumbnailPosition = 0.0;
                    IThumbnailPhoto thumbnail = remoteInfo.GetThumbnail(path, new StreamAccess(stream, path, false), 480, 240, MediaInfoFlags.MF_VideoInfo | MediaInfoFlags.MF_AudioInfo | MediaInfoFlags.MF_GeneralInfo, ref thumbnailPosition);
                    if (thumbnail != null)
                    {
                        using (Bitmap thumbnailImage = UHM.I(thumbnail))
                        {
                            artwork = new Bitmap(thumbnailImage);
                        }

                        Utility.C(thumbnail);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.I(string.Format(WDG.I(376), ex.StackTrace), LogLevel.Error);
            }
            finally
            {
                stream.Position = position;
                Utility.C(remoteInfo);
            }

            return artwork;
        }

        /// <summary>
        /// Draws random locations until one is not in usedLocations, then adds it there. The same
        /// list must therefore be passed for every file of a batch to keep locations unique. Each
        /// attempt picks from 10×10 folders and 26^4 = 456,976 names, which gives 45,697,600
        /// choices per extension.
        /// </summary>
        private static string CreateLocation(string extension, List<string> usedLocations)
        {
            bool exists = true;
            string location = string.Empty;
            while (exists)
            {
                Guid seed = Guid.NewGuid();
                // Seeding from a fresh Guid's hash keeps Random instances created in the same
                // clock tick from producing the same sequence.
                Random random = new Random(seed.GetHashCode());
                // Two digits, 0 to 9 each, are inserted into the folder format.
                string folder = string.Format(WDG.I(539), random.Next(0, 10), random.Next(0, 10));
                string fileName = StringHelper.Concat(VXF.CreateRandomLetters(), extension);

                location = StringHelper.Concat(folder, WDG.I(554), fileName);
                exists = usedLocations.Contains(location);
            }

            usedLocations.Add(location);

            return location;
        }

        private static string CreateRandomLetters()
        {
            string letters = string.Empty;
            Random random = new Random(Guid.NewGuid().GetHashCode());
            for (int index = 0; index < 4; index++)
            {
                // The upper bound of Next is exclusive, so codes run from 65 to 90, the letters A
                // to Z. For example, 81, 75, 90, 66 gives QKZB.
                int letter = random.Next(65, 91);
                letters = StringHelper.Concat(letters, ((char)letter).ToString());
            }

            return letters;
        }

        /// <summary>
        /// Fills item in three passes: defaults from the file name, then tag values, then media
        /// info values that override duration, sample rate and media type. Any exception, including
        /// ArgumentException from GetMediaKind, is logged and leaves item partly filled.
        /// </summary>
        private static void FillProperties(WXF item, string path, AbstractMetaFile metaFile, IMediaInfo mediaInfo, XYF category)
        {
            try
            {
                item.TK = category;
                item.GE = Path.GetFileNameWithoutExtension(path);
                item.SortName = item.GE;
                // For categories EB and CB, IZ and VK start as the title, so they are not empty
                // even when there are no tags.
                if (item.TK == XYF.EB || item.TK == XYF.CB)
                {
                    item.IZ = item.VK = item.GE;
                }

                // Default media type when no tags are read; the tag and service passes below
                // replace it.
                item.AD = YYF.Z;   // Audio file

                if (metaFile != null)
                {
                    item.IW = metaFile.Properties.AudioBitrate;
                    item.FW = metaFile.Properties.AudioSampleRate;
                    item.VK = metaFile.Tag.Album;
                    item.IZ = metaFile.Tag.AlbumSort;
                    // A tag title replaces the file-name title. The sort name then follows
                    // TitleSort, or the title when TitleSort is empty.
                    if (!string.IsNullOrEmpty(metaFile.Tag.Title))
                    {
                        item.GE = metaFile.Tag.Title;
                        string titleSort = metaFile.Tag.TitleSort;
                        if (!string.IsNullOrEmpty(titleSort))
                        {
                            item.SortName = titleSort;
                        }
                        else
                        {
                            item.SortName = item.GE;
                        }
                    }

                    item.MW = VXF.JoinNames(metaFile.Tag.AlbumArtists);
                    item.GZ = VXF.JoinNames(metaFile.Tag.AlbumArtistsSort);
                    item.UK = VXF.JoinNames(metaFile.Tag.Performers);
                    item.HZ = VXF.JoinNames(metaFile.Tag.PerformersSort);
                    
                    // Outside category GB, empty sort values copy their display values, and the
                    // virtual artists come from album artist MW and performer UK. For example, MW
                    // empty and UK 'X' sets both virtual artists to 'X'; with both set, the album
                    // artist is MW and the artist is UK.
                    if (item.TK != XYF.GB)
                    {
                        if (string.IsNullOrEmpty(item.HZ))
                        {
                            if(!string.IsNullOrEmpty(item.UK))
                            {
                                item.HZ = item.UK;
                            }
                        }

                        if(string.IsNullOrEmpty(item.GZ))
                        {
                            if(!string.IsNullOrEmpty(item.MW))
                            {
                                item.GZ = item.MW;
                            }
                        }

                        if(string.IsNullOrEmpty(item.MW))
                        {
                            if(!string.IsNullOrEmpty(item.UK))
                            {
                                item.VirtualAlbumArtist = item.UK;
                                item.VirtualArtist = item.UK;
                            }
                        }
                        else if(string.IsNullOrEmpty(item.UK))
                        {
                            item.VirtualArtist = item.MW;
                            item.VirtualAlbumArtist = item.MW;
                        }
                        else
                        {
                            item.VirtualAlbumArtist = item.MW;
                            item.VirtualArtist = item.UK;
                        }

                        if (!string.IsNullOrEmpty(item.HZ))
                        {
                            item.VirtualSortArtist = item.HZ;
                        }
                        else
                        {
                            item.VirtualSortArtist = item.VirtualArtist;
                        }

                        if(!string.IsNullOrEmpty(item.GZ))
                        {
                            item.VirtualSortAlbumArtist = item.GZ;
                        }
                        else
                        {
                            item.VirtualSortAlbumArtist = item.VirtualAlbumArtist;
                        }
                    }
                    else
                    {
                        // In category GB the performer falls back to the title and its sort value
                        // to the performer. The virtual artist is therefore always set, and the
                        // album artist comes from MW when MW is present.
                        if (string.IsNullOrEmpty(item.UK))
                        {
                            item.UK = item.GE;
                        }

                        if (string.IsNullOrEmpty(item.HZ))
                        {
                            item.HZ = item.UK;
                        }

                        item.VirtualArtist = item.UK;
                        item.VirtualSortArtist = item.HZ;

                        if (string.IsNullOrEmpty(item.MW))
                        {
                            item.VirtualAlbumArtist = item.UK;
                        }
                        else
                        {
                            item.VirtualAlbumArtist = item.MW;
                        }

                        if (string.IsNullOrEmpty(item.GZ))
                        {
                            item.GZ = item.MW;
                            item.VirtualSortAlbumArtist = item.VirtualAlbumArtist;
                        }
                        else
                        {
                            item.VirtualSortAlbumArtist = item.GZ;
                        }
                    }

                    item.Comment = metaFile.Tag.Comment;
                    item.CW = 0;
                    item.NW = metaFile.Tag.FirstComposer;
                    item.JZ = metaFile.Tag.FirstComposerSort;
                    // Composer sort copies the composer only when the composer is set and the sort
                    // tag is empty.
                    if (!string.IsNullOrEmpty(item.NW) && string.IsNullOrEmpty(item.JZ))
                    {
                        item.JZ = item.NW;
                    }

                    item.PC = DateTime.Now;
                    item.BQ = metaFile.Properties.Description;
                    // Duration is kept in milliseconds; a service result further down replaces it.
                    item.RK = metaFile.Properties.Duration.TotalMilliseconds;

                    // Album VK and album sort IZ fill each other. When both are empty, EB and CB
                    // items fall back to the title again.
                    if (!string.IsNullOrEmpty(item.VK))
                    {
                        if (string.IsNullOrEmpty(item.IZ))
                        {
                            item.IZ = item.VK;
                        }
                    }
                    else if (!string.IsNullOrEmpty(item.IZ))
                    {
                        item.VK = item.IZ;
                    }
                    else if (item.TK == XYF.EB || item.TK == XYF.CB)
                    {
                        item.IZ = item.VK = item.GE;
                    }

                    item.QW = (int)metaFile.Tag.DiscCount;
                    item.PW = (int)metaFile.Tag.Disc;
                    item.WK = metaFile.Tag.FirstGenre;
                    item.Grouping = metaFile.Tag.Grouping;
                    item.KW = (int)metaFile.Tag.TrackCount;
                    item.JW = (int)metaFile.Tag.Track;
                    item.XK = (int)metaFile.Tag.Year;
                    // AD is rebuilt from the tag's media types: YYF.I, plus the AB bit for video
                    // and the Z bit for audio.
                    item.AD = YYF.I;
                    if ((metaFile.Properties.MediaTypes & TagLib.MediaTypes.Video) == TagLib.MediaTypes.Video)
                    {
                        item.AD |= YYF.AB;
                    }

                    if ((metaFile.Properties.MediaTypes & TagLib.MediaTypes.Audio) == TagLib.MediaTypes.Audio)
                    {
                        item.AD |= YYF.Z;
                    }

                    // Podcast tags are preferred, and Apple tags are tried only when there is no
                    // podcast tag. Without either, ZV and LW keep their earlier values.
                    MetaTag tag = metaFile.GetTag(TagTypes.Podcast);

                    if (tag == null)
                    {
                        tag = metaFile.GetTag(TagTypes.Apple);
                    }

                    if (tag != null)
                    {
                        ((AZF)item).HZ = tag.FeedUrl;
                        item.ZV = tag.ReleaseDate;
                        item.LW = tag.PurchaseDate;
                    }
                }

                if (mediaInfo != null)
                {
                    // Service data overrides the tag-based type: AD becomes YYF.Z, and becomes
                    // exactly YYF.AB once a first video stream is found.
                    item.AD = YYF.Z;
                    if (mediaInfo.Tracks.Count > 0)
                    {
                        // Converted to the millisecond scale used by the tag pass; for example,
                        // 215.5 becomes 215500.
                        item.RK = mediaInfo.Length * 1000;
                        ITrack track = mediaInfo.Tracks[0];
                        
                        if(track != null)
                        {
                            if (track.AudioStreams != null)
                            {
                                if (track.AudioStreams.Count > 0)
                                {
                                    IAudioStreamItem audioStream = track.AudioStreams[0];
                                    if (audioStream != null)
                                    {
                                        item.FW = audioStream.SampleRate;
                                    }
                                }
                            }

                            if(track.VideoStreams != null)
                            {
                                if (track.VideoStreams.Count > 0)
                                {
                                    IVideoStreamItem videoStream = track.VideoStreams[0];
                                    if (videoStream != null)
                                    {
                                        item.SK = new Size(videoStream.Width, videoStream.Height);
                                        item.VideWidth = videoStream.Width;
                                        item.VideoHeight = videoStream.Height;
                                        item.AD = YYF.AB;
                                    }
                                }
                            }
                        }
                    }
                }

                // Only items that have the AB bit and category BB are marked as movies.
                if ((item.AD & YYF.AB) == YYF.AB && category == XYF.BB)
                {
                    item.IsMovie = true;
                }
                else
                {
                    item.IsMovie = false;
                }

                // Runs last because it needs the final AD. Invalid combinations throw into the
                // catch below.
                item.MediaType = (int)VXF.GetMediaKind(category, item.AD);
            }
            catch (Exception ex)
            {
                Logger.I(ex);
            }
        }
        
        /// <summary>
        /// Maps a category and media type to a media kind. Some categories accept only certain
        /// types and throw ArgumentException for others. For example, category CB with AD exactly
        /// YYF.AB gives ZXF.CB, while AD with both the AB and Z bits gives ZXF.BB.
        /// </summary>
        private static ZXF GetMediaKind(XYF category, YYF mediaType)
        {
            switch (category)
            {
                case XYF.AB:
                    // Any type containing the Z bit is accepted here.
                    if ((mediaType & YYF.Z) == YYF.Z)
                    {
                        return ZXF.Z;
                    }
                    throw new ArgumentException(string.Concat(category.ToString(), mediaType.ToString()));

                case XYF.CB:
                    if (mediaType == YYF.AB)
                    {
                        return ZXF.CB;
                    }
                    return ZXF.BB;

                case XYF.EB:
                    if (mediaType == YYF.AB)
                    {
                        return ZXF.HB;
                    }
                    
                    return ZXF.GB;

                case XYF.DB:
                    // AD must equal YYF.Z exactly; an audio item that also carries the AB bit
                    // throws.
                    if (mediaType == YYF.Z)
                    {
                        return ZXF.DB;
                    }
                    throw new ArgumentException(string.Concat(category.ToString(), mediaType.ToString()));

                case XYF.GB:
                    return ZXF.FB;

                case XYF.FB:
                    if ((mediaType & YYF.AB) == YYF.AB)
                    {
                        return ZXF.EB;
                    }

                    throw new ArgumentException(string.Concat(category.ToString(), mediaType.ToString()));

                case XYF.BB:
                case XYF.IB:
                    return ZXF.AB;

                default:
                    // Unknown categories throw, and the message names the media type.
                    throw new ArgumentException(WDG.I(557) + mediaType);
            }
        }

        /// <summary>
        /// Joins the non-empty names with the WDG.I(554) separator, skipping empty entries without
        /// doubling separators. Returns null for a null or empty array, and an empty string when
        /// every entry is empty. For example, ["A","B"] gives A, separator, B, and ["A","","B"]
        /// gives the same result.
        /// </summary>
        private static String JoinNames(String[] names)
        {
            if (names != null && names.Length != 0)
            {
                String joined = String.Empty;

                for (int index = 0; index < names.Length; index++)
                {
                    if (!String.IsNullOrEmpty(names[index]))
                    {
                        // A separator is appended straight away when the next entry is non-empty.
                        // Otherwise one is added before this name only when joined is non-empty
                        // and does not already end with it.
                        if (index + 1 < names.Length && !String.IsNullOrEmpty(names[index + 1]))
                        {
                            joined = StringHelper.Concat(joined, names[index], WDG.I(554));
                        }
                        else if (String.IsNullOrEmpty(joined))
                        {
                            joined = StringHelper.Concat(joined, names[index]);
                        }
                        else if (joined.EndsWith(WDG.I(554)))
                        {
                            joined = StringHelper.Concat(joined, names[index]);
                        }
                        else
                        {
                            joined = StringHelper.Concat(joined, WDG.I(554), names[index]);
                        }
                    }
                }

                return joined;
            }

            return null;
        }

        #endregion
    }
}
