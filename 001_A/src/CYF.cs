namespace A
{
    using System.Collections.Generic;

    /// <summary>
    /// Lists of tracks read from a device's files (LBG's import): I makes one for a device, I(list,
    /// track, kind) adds a track to it.
    /// </summary>
    internal static class CYF
    {
        internal static bool I(int version, string serial, string name, IDeviceFileSystem fileSystem, out RXF list)
        {
            list = new RXF(serial, name, fileSystem);
            return fileSystem != null;
        }

        internal static void I(RXF list, AZF track, XYF kind)
        {
            list.Add(track, kind);
        }
    }

    /// <summary>A list of imported tracks of a device, by kind.</summary>
    internal class RXF
    {
        private readonly List<KeyValuePair<AZF, XYF>> tracks = new List<KeyValuePair<AZF, XYF>>();

        public RXF(string serial, string name, IDeviceFileSystem fileSystem)
        {
            this.Serial = serial;
            this.Name = name;
            this.FileSystem = fileSystem;
        }

        public string Serial { get; private set; }

        public string Name { get; private set; }

        public IDeviceFileSystem FileSystem { get; private set; }

        public int Count
        {
            get { return this.tracks.Count; }
        }

        internal void Add(AZF track, XYF kind)
        {
            this.tracks.Add(new KeyValuePair<AZF, XYF>(track, kind));
        }
    }
}
