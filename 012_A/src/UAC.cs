using System;
using System.Collections.Generic;
using System.IO;
using WUL.BlackBerryBackup;

namespace A
{
	/// <summary>
	/// The media folders of a backup device (BackupMobileDevice.ScreenShots, LMH.OB): the files of
	/// its backup under media/FOLDER/, one folder (EBC) for each, read when it is made. A folder of
	/// pictures alone is a Photos folder, any other a Media folder. GZ and HZ number new albums and
	/// items; UD finds an item by its id.
	/// </summary>
	internal class UAC : AOH, IJH
	{
		private readonly BackupMobileDevice device;
		private readonly BBC folders;
		private int albumIndex;
		private int mediaIndex;

		public UAC(BackupMobileDevice device)
		{
			this.device = device;
			this.folders = new BBC(this);
			if (!device.IsValid)
			{
				return;
			}
			Dictionary<string, List<TAC>> found = new Dictionary<string, List<TAC>>();
			List<string> order = new List<string>();
			foreach (string name in device.Backup.Files)
			{
				string[] parts = name.Split('/');
				if (parts.Length < 3 || parts[0] != "media")
				{
					continue;
				}
				if (!found.ContainsKey(parts[1]))
				{
					found[parts[1]] = new List<TAC>();
					order.Add(parts[1]);
				}
				found[parts[1]].Add(new TAC(this.HZ(), device.Backup.GetFile(name)));
			}
			foreach (string title in order)
			{
				QJH category = found[title].TrueForAll(info => info.MediaType == ZALRELIN.Device.MediaType.Picture) ? QJH.Photos : QJH.Media;
				EBC folder = new EBC(this, this.folders.Count, Guid.NewGuid(), title, category);
				this.folders.ListAdd(folder);
				folder.YQ();
				foreach (TAC info in found[title])
				{
					HBC item = new HBC(info, folder);
					folder.IT.ListAdd(item);
					item.YQ();
				}
			}
		}

		public BackupMobileDevice Device
		{
			get { return this.device; }
		}

		public EOH PS
		{
			get { return this.folders; }
		}

		/// <summary>The number of a new album.</summary>
		public int GZ()
		{
			return ++this.albumIndex;
		}

		/// <summary>The number of a new item.</summary>
		public int HZ()
		{
			return ++this.mediaIndex;
		}

		/// <summary>The item of the id in any folder, or null.</summary>
		public HBC UD(Guid id)
		{
			foreach (DOH folder in this.folders)
			{
				HBC item = ((EBC)folder).IT.UD(id);
				if (item != null)
				{
					return item;
				}
			}
			return null;
		}

		public JJH IB
		{
			get { return JJH.FolderPath; }
		}

		/// <summary>A backup is not written to, so it takes no file format.</summary>
		public string[] GB
		{
			get { return new string[0]; }
		}

		public OIH HB
		{
			get { return null; }
		}

		/// <summary>
		/// A media file of the backup as HBC takes it: its number, when it was added, its title, its
		/// path (Z), its kind (from its content type) and its size. The obfuscator gave the number,
		/// time, title, kind and size one name, I; here they have their own.
		/// </summary>
		internal class TAC
		{
			public readonly int Index;
			public readonly DateTime AddedTime;
			public readonly string Title;
			public readonly string Z;
			public readonly ZALRELIN.Device.MediaType MediaType;
			public readonly long Size;

			public TAC(int index, string path)
			{
				FileInfo file = new FileInfo(path);
				this.Index = index;
				this.AddedTime = file.LastWriteTime;
				this.Title = Path.GetFileNameWithoutExtension(path);
				this.Z = path;
				this.Size = file.Length;
				string type = RUK.Z(file.Extension.TrimStart('.'));
				this.MediaType = type.StartsWith("image/") ? ZALRELIN.Device.MediaType.Picture : type.StartsWith("audio/") ? ZALRELIN.Device.MediaType.Audio : type.StartsWith("video/") ? ZALRELIN.Device.MediaType.Video : ZALRELIN.Device.MediaType.Other;
			}
		}
	}
}
