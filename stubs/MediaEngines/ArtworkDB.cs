// Stands in for the artwork database engine of a player, a COM object (ArtworkDB) that reads and
// writes the player's artwork database and does not exist here: it keeps the pictures' entries
// (which track, which artwork file, where, how big) and reads and writes them as text lines of its
// own, tab-separated. Load answers 0 once read. It is compiled into the program, whose types it
// uses. (Mono releases no COM object: a player whose database version asks for artwork cannot be
// loaded, as IPodDevice releases this object with Marshal.ReleaseComObject.)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace PureMP
{
    internal sealed class ArtworkDB
    {
        internal readonly List<ArtworkEntry> Entries = new List<ArtworkEntry>();

        internal int Version;

        public int Load(byte[] data, int length)
        {
            Entries.Clear();
            string[] lines = Encoding.UTF8.GetString(data, 0, length).Split('\n');
            if (lines.Length == 0 || !int.TryParse(lines[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out Version))
                return 1;
            for (int i = 1; i < lines.Length; i++) {
                string[] fields = lines[i].Split('\t');
                if (fields.Length < 7)
                    continue;
                Entries.Add(new ArtworkEntry {
                    TrackId = long.Parse(fields[0], CultureInfo.InvariantCulture),
                    ArtworkId = int.Parse(fields[1], CultureInfo.InvariantCulture),
                    ArtworkFilePath = fields[2],
                    Offset = long.Parse(fields[3], CultureInfo.InvariantCulture),
                    Length = int.Parse(fields[4], CultureInfo.InvariantCulture),
                    Width = int.Parse(fields[5], CultureInfo.InvariantCulture),
                    Height = int.Parse(fields[6], CultureInfo.InvariantCulture),
                });
            }
            return 0;
        }

        internal byte[] ToBytes()
        {
            var text = new StringBuilder();
            text.Append(Version.ToString(CultureInfo.InvariantCulture)).Append('\n');
            foreach (ArtworkEntry entry in Entries)
                text.Append(entry.TrackId).Append('\t').Append(entry.ArtworkId).Append('\t').Append(entry.ArtworkFilePath).Append('\t')
                    .Append(entry.Offset).Append('\t').Append(entry.Length).Append('\t').Append(entry.Width).Append('\t').Append(entry.Height).Append('\n');
            return Encoding.UTF8.GetBytes(text.ToString());
        }
    }
}
