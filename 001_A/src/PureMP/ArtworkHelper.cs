namespace PureMP
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    /// <summary>A picture of a track kept by the artwork database: in which file, where, how big.</summary>
    internal class ArtworkEntry
    {
        public long TrackId;
        public int ArtworkId;
        public string ArtworkFilePath;
        public long Offset;
        public int Length;
        public int Width;
        public int Height;
    }

    /// <summary>
    /// The device's calls on its artwork database engine (ArtworkDB): the pictures of tracks, each
    /// kept as PNG data in one of the artwork files of the device's artwork folder.
    /// </summary>
    internal static class ArtworkHelper
    {
        /// <summary>Makes the database empty for the given database version.</summary>
        public static bool Create(ArtworkDB db, int dbVersion)
        {
            db.Entries.Clear();
            db.Version = dbVersion;
            return true;
        }

        public static bool Save(ArtworkDB db, Stream stream)
        {
            byte[] data = db.ToBytes();
            stream.Write(data, 0, data.Length);
            return true;
        }

        /// <summary>Keeps the database's bytes as read, in the cache file.</summary>
        public static void SaveCache(byte[] data, string path)
        {
            File.WriteAllBytes(path, data);
        }

        /// <summary>The names of the artwork files the database uses.</summary>
        public static bool GetFileNames(ArtworkDB db, out string[] files)
        {
            List<string> names = new List<string>();
            foreach (ArtworkEntry entry in db.Entries)
            {
                string name = Path.GetFileName(entry.ArtworkFilePath);
                if (!names.Contains(name))
                {
                    names.Add(name);
                }
            }
            files = names.ToArray();
            return files.Length > 0;
        }

        public static int GetNextArtworkId(ArtworkDB db)
        {
            int next = 1;
            foreach (ArtworkEntry entry in db.Entries)
            {
                next = Math.Max(next, entry.ArtworkId + 1);
            }
            return next;
        }

        /// <summary>Adds the picture of a track, as PNG data at the end of the first artwork file.</summary>
        public static bool AddArtwork(string[] files, ArtworkDB db, Bitmap picture, long trackId, int artworkId, string folder)
        {
            if (files == null || files.Length == 0 || string.IsNullOrEmpty(files[0]))
            {
                return false;
            }
            string path = Path.Combine(folder, files[0]);
            byte[] data;
            using (MemoryStream png = new MemoryStream())
            {
                picture.Save(png, ImageFormat.Png);
                data = png.ToArray();
            }
            long offset;
            using (FileStream file = new FileStream(path, FileMode.Append, FileAccess.Write))
            {
                offset = file.Position;
                file.Write(data, 0, data.Length);
            }
            db.Entries.Add(new ArtworkEntry { TrackId = trackId, ArtworkId = artworkId, ArtworkFilePath = path, Offset = offset, Length = data.Length, Width = picture.Width, Height = picture.Height });
            return true;
        }

        public static bool RemoveArtwork(string[] files, ArtworkDB db, long trackId, int artworkId, string folder)
        {
            return db.Entries.RemoveAll(entry => entry.TrackId == trackId) > 0;
        }

        /// <summary>The pictures of a track (of at most size pixels a side), in the artwork folder given.</summary>
        public static ArtworkEntry[] GetArtworks(int size, ArtworkDB db, long trackId, int artworkId, string folder, out int count)
        {
            List<ArtworkEntry> found = new List<ArtworkEntry>();
            foreach (ArtworkEntry entry in db.Entries)
            {
                if (entry.TrackId == trackId && entry.Width <= size && entry.Height <= size)
                {
                    found.Add(new ArtworkEntry { TrackId = entry.TrackId, ArtworkId = entry.ArtworkId, ArtworkFilePath = Path.Combine(folder, Path.GetFileName(entry.ArtworkFilePath)), Offset = entry.Offset, Length = entry.Length, Width = entry.Width, Height = entry.Height });
                }
            }
            count = found.Count;
            return found.ToArray();
        }

        /// <summary>The largest picture that fits the size asked, else the smallest there is.</summary>
        public static ArtworkEntry FindArtwork(int height, int width, ArtworkEntry[] artworks)
        {
            ArtworkEntry best = null;
            foreach (ArtworkEntry entry in artworks)
            {
                bool fits = entry.Width <= width && entry.Height <= height;
                if (best == null || (fits && entry.Width * entry.Height > best.Width * best.Height) || (!fits && entry.Width * entry.Height < best.Width * best.Height))
                {
                    best = entry;
                }
            }
            return best;
        }

        /// <summary>Copies a picture's data out of its artwork file.</summary>
        public static bool ExtractArtwork(ArtworkEntry artwork, Stream source, Stream target, IOperationContext context)
        {
            if (source.Length < artwork.Offset + artwork.Length)
            {
                return false;
            }
            source.Position = artwork.Offset;
            byte[] data = new byte[artwork.Length];
            int read = 0;
            while (read < data.Length)
            {
                int n = source.Read(data, read, data.Length - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            target.Write(data, 0, data.Length);
            return true;
        }
    }
}
