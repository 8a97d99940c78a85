// Stands in for the phone library's DataDirectoryInfo: one folder of a phone's object store
// (MobileDeviceCore.DirectoryObjectInfo), here a folder of the phone's folder. FullName is its
// key on the phone, Name the key's last part.
using System;
using System.IO;

namespace ZALRELIN.Device
{
	public class DataDirectoryInfo
	{
		private readonly string key;
		private readonly string path;

		internal DataDirectoryInfo(string key, string path)
		{
			this.key = key;
			this.path = path;
		}

		public bool Exists
		{
			get { return Directory.Exists(this.path); }
		}

		public string FullName
		{
			get { return this.key; }
		}

		public string Name
		{
			get { return this.key.Substring(this.key.LastIndexOf('/') + 1); }
		}

		public DateTime CreationTime
		{
			get { return Directory.GetCreationTime(this.path); }
		}

		/// <summary>Makes the folder, and the folders above it that are missing.</summary>
		public void Create()
		{
			Directory.CreateDirectory(this.path);
		}
	}
}
