namespace ZALRELIN.Device
{
    using System.IO;
    // Joined to the Core's names: a copy's target is VYJ.
    using ITargetFileEntry = A.VYJ;

    /// <summary>
    /// A local file as the target of a copy: opening it creates the file, or empties the one there.
    /// </summary>
    internal class FileSystemTargetFileEntry : ITargetFileEntry
    {
        private readonly string fileName;

        public FileSystemTargetFileEntry(string fileName)
        {
            this.fileName = fileName;
        }

        public Stream OpenForWrite(FileOptions options)
        {
            return new FileStream(this.fileName, FileMode.Create, FileAccess.Write, FileShare.None, 4096, options);
        }

        Stream ITargetFileEntry.QB(FileOptions options)
        {
            return this.OpenForWrite(options);
        }
    }
}
