// Stands in for the phone library's DataObjectInfo: one object of a phone's object store
// (MobileDeviceCore.ObjectInfo), here a file of the phone's folder. FullName is its key on the
// phone, Name the key's last part.
using System;
using System.IO;

namespace ZALRELIN.Device
{
	public class DataObjectInfo
	{
		private readonly string key;
		private readonly string path;

		internal DataObjectInfo(string key, string path)
		{
			this.key = key;
			this.path = path;
		}

		public bool Exists
		{
			get { return File.Exists(this.path); }
		}

		/// <summary>The size in bytes; an object that does not exist throws FileNotFoundException.</summary>
		public long Length
		{
			get { return new FileInfo(this.path).Length; }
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
			get { return File.GetCreationTime(this.path); }
		}

		public Stream OpenRead()
		{
			return File.OpenRead(this.path);
		}

		/// <summary>Writing replaces the object: it is made, or emptied if it exists.</summary>
		public Stream OpenWrite()
		{
			return File.Create(this.path);
		}

		/// <summary>Deletes the object; one that does not exist is left as it is.</summary>
		public void Delete()
		{
			File.Delete(this.path);
		}
	}
}
