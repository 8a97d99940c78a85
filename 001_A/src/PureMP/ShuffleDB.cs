namespace PureMP
{
    using System.Collections.Generic;
    using System.IO;

    /// <summary>The database of a shuffle player, which plays its tracks in turn: the tracks' ids and files.</summary>
    internal class ShuffleDB
    {
        public readonly List<KeyValuePair<long, string>> Tracks = new List<KeyValuePair<long, string>>();
    }

    /// <summary>A shuffle database read and written as lines of a track's id and file, tab-separated.</summary>
    internal static class ShuffleDBHelper
    {
        public static bool Load(string path, out ShuffleDB db)
        {
            db = new ShuffleDB();
            try
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.IndexOf('\t');
                    long id;
                    if (tab > 0 && long.TryParse(line.Substring(0, tab), out id))
                    {
                        db.Tracks.Add(new KeyValuePair<long, string>(id, line.Substring(tab + 1)));
                    }
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        public static bool Save(ShuffleDB db, Stream stream)
        {
            StreamWriter writer = new StreamWriter(stream);
            foreach (KeyValuePair<long, string> track in db.Tracks)
            {
                writer.Write(track.Key + "\t" + track.Value + "\n");
            }
            writer.Flush();
            return true;
        }

        public static bool AddTrack(ShuffleDB db, A.AZF track)
        {
            if (db == null)
            {
                return false;
            }
            db.Tracks.Add(new KeyValuePair<long, string>(track.Id, track.FilePath));
            return true;
        }

        public static bool RemoveTrack(ShuffleDB db, A.AZF track)
        {
            return db != null && db.Tracks.RemoveAll(entry => entry.Key == track.Id) > 0;
        }
    }
}
