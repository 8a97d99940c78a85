using System;
using System.IO;

namespace A
{
    internal interface IDeviceFileSystem: IDisposable
    {
        bool TryGetInfo(out SYF info, string path);

        Stream OpenFile(string path, FileOpenMode mode);

        Stream OpenFile(string path, FileOpenMode mode, long offset, long length);

        Stream OpenRead(string path);

        string[] GetFiles(string path);

        string[] GetDirectories(string path);

        string[] GetFiles(string path, FileEntryKinds kinds);

        bool FileExists(string path);

        bool DirectoryExists(string path);

        bool DeleteFile(string path);

        bool DeleteDirectory(string path);

        bool CreateDirectory(string path);

        bool Move(string sourcePath, string targetPath);
    }
}
