namespace A
{
    using System.Diagnostics;
    using System.IO;
    using Syromex.PhoneCare;
    using Syromex.Multimedia.MetaTags;

    /// <summary>
    /// The library's names of the types it shares with its readable files: a device connection (QYF)
    /// is IDeviceConnection, whose session CB opens and EB closes, DB opens a service, TB and FB are its
    /// file system and JB its serial; a copy's source (YXJ) is a ZYJ, MB its length; the tag reader's
    /// helper (YXF) is GetVolumeInfo, whose reads, timings and numbers are all I.
    /// </summary>
    internal static class Names001
    {
        extension(IDeviceConnection connection)
        {
            public bool CB()
            {
                return connection.StartSession();
            }

            public ILJ DB(string name)
            {
                return connection.OpenService(name);
            }

            public void EB()
            {
                connection.StopSession();
            }

            public IDeviceFileSystem TB
            {
                get { return connection.FileSystem; }
            }

            public IDeviceFileSystem FB
            {
                get { return connection.FileSystem; }
            }

            public string JB
            {
                get { return connection.SerialNumber; }
            }
        }

        extension(VYJ target)
        {
            public Stream OpenWrite(FileOptions options)
            {
                return target.QB(options);
            }
        }

        extension(ZYJ source)
        {
            public Stream OpenRead(FileOptions options)
            {
                return source.PB(options);
            }

            public long MB
            {
                get { return source.Length; }
            }
        }

        extension(GetVolumeInfo)
        {
            public static AbstractMetaFile I(string name, Stream stream)
            {
                return GetVolumeInfo.ReadFile(name, stream);
            }

            public static void I(Stopwatch stopwatch)
            {
                GetVolumeInfo.FinishDownload(stopwatch);
            }

            public static void I(Stopwatch stopwatch, string message)
            {
                GetVolumeInfo.FinishDownload(stopwatch, message);
            }

            public static long I()
            {
                return GetVolumeInfo.GetOnlyNum();
            }
        }
    }
}
