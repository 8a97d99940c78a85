// Stands in for the phone library's MobileDeviceCore: the object store of a phone, where a key is
// a path on the phone with '/' between its parts ("Music/a.mp3"; a leading '/' is the same key).
// Here the store is the phone's folder: a key is the file or folder at that path under it. The
// folder's device.ini describes the phone to the stand-ins and is not one of its objects.
using System.Collections.Generic;
using System.IO;

namespace ZALRELIN.Device
{
	public class MobileDeviceCore
	{
		private const string DescriptionFile = "device.ini";

		private readonly string root;

		public MobileDeviceCore(string folder)
		{
			this.root = Path.GetFullPath(folder);
		}

		public DataObjectInfo ObjectInfo(string key)
		{
			return new DataObjectInfo(this.Key(key), this.LocalPath(key));
		}

		public DataDirectoryInfo DirectoryObjectInfo(string key)
		{
			return new DataDirectoryInfo(this.Key(key), this.LocalPath(key));
		}

		/// <summary>A new object to write, or the one there emptied; its folder must exist.</summary>
		public Stream CreateFile(string key)
		{
			return File.Create(this.LocalPath(key));
		}

		/// <summary>An existing object to read.</summary>
		public Stream OpenFile(string key)
		{
			return File.OpenRead(this.LocalPath(key));
		}

		/// <summary>The objects in a folder (and its subfolders, if asked).</summary>
		public DataObjectInfo[] EnumFiles(string key, SearchOption option)
		{
			List<DataObjectInfo> files = new List<DataObjectInfo>();
			foreach (string path in Directory.GetFiles(this.LocalPath(key), "*", option))
			{
				string fileKey = this.KeyOf(path);
				if (fileKey != DescriptionFile)
				{
					files.Add(new DataObjectInfo(fileKey, path));
				}
			}
			return files.ToArray();
		}

		/// <summary>The folders in a folder (and their subfolders, if asked).</summary>
		public DataDirectoryInfo[] EnumDirectories(string key, SearchOption option)
		{
			List<DataDirectoryInfo> dirs = new List<DataDirectoryInfo>();
			foreach (string path in Directory.GetDirectories(this.LocalPath(key), "*", option))
			{
				dirs.Add(new DataDirectoryInfo(this.KeyOf(path), path));
			}
			return dirs.ToArray();
		}

		private string Key(string key)
		{
			return (key ?? string.Empty).Replace('\\', '/').Trim('/');
		}

		private string LocalPath(string key)
		{
			string relative = this.Key(key).Replace('/', Path.DirectorySeparatorChar);
			return relative.Length == 0 ? this.root : Path.Combine(this.root, relative);
		}

		private string KeyOf(string path)
		{
			return path.Substring(this.root.Length).Replace(Path.DirectorySeparatorChar, '/').Trim('/');
		}
	}
}
