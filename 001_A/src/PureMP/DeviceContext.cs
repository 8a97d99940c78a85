namespace PureMP
{
    using System.IO;

    /// <summary>
    /// What a media device is made with: its file manager and the root of its disk, the version of its
    /// database, its serial (ProductSN), its model (DeviceType), how its database is signed (LoaderID)
    /// and its unique id.
    /// </summary>
    internal class DeviceContext
    {
        public IFileMan FileManager { get; set; }

        public string RootPath { get; set; }

        public int DBVersion { get; set; }

        public string ProductSN { get; set; }

        public string DeviceType { get; set; }

        public int LoaderID { get; set; }

        public string DeviceUUID { get; set; }
    }

    internal enum FileAccessMode
    {
        Read,
        Write,
    }

    /// <summary>The files of a media device's disk.</summary>
    internal interface IFileMan
    {
        bool IsFileExists(string path);

        bool IsDirectoryExists(string path);

        bool CreateDirectory(string path);

        bool DeleteFile(string path);

        string[] GetFiles(string path);

        Stream Open(string path, FileAccessMode mode);
    }

    internal static class FileHelper
    {
        /// <summary>Writes the stream to a file of the disk; false when it cannot be written.</summary>
        public static bool SaveStream(IFileMan fileMan, string path, Stream stream)
        {
            try
            {
                using (Stream target = fileMan.Open(path, FileAccessMode.Write))
                {
                    stream.CopyTo(target);
                }
                return true;
            }
            catch (IOException ex)
            {
                Logger.Write(path, ex);
                return false;
            }
        }
    }

    internal static class AppPaths
    {
        /// <summary>The program's temporary folder, where a device keeps the copies of its files.</summary>
        public static string TempFolder
        {
            get { return Path.Combine(Path.GetTempPath(), "PhoneTransfer"); }
        }
    }

    internal enum LogLevel
    {
        Debug,
        Info,
        Important,
        Error,
    }

    /// <summary>The media device's log lines, in the program's log (OUK).</summary>
    internal static class Logger
    {
        public static void Write(string message, LogLevel level)
        {
            A.OUK.I(message, level == LogLevel.Error ? A.NUK.Error : A.NUK.Info);
        }

        public static void Write(string message, System.Exception exception)
        {
            A.OUK.I(message, exception);
        }
    }
}
