using System.Collections.Generic;
using WUL.BlackBerryBackup;

namespace A
{
	/// <summary>
	/// The app files of a backup device (BackupMobileDevice.BackupRestore, LMH.QB): the files of its
	/// backup under files/APP/, one collection (LCC) for each app, read when it is made. They keep
	/// the folder they are in.
	/// </summary>
	internal class ICC : QNH, IJH
	{
		private readonly BackupMobileDevice device;
		private readonly Collections collections = new Collections();

		public ICC(BackupMobileDevice device)
		{
			this.device = device;
			if (!device.IsValid)
			{
				return;
			}
			int id = 0;
			foreach (string name in device.Backup.Files)
			{
				string[] parts = name.Split('/');
				if (parts.Length < 3 || parts[0] != "files")
				{
					continue;
				}
				LCC collection = this.collections.UD(parts[1]);
				if (collection == null)
				{
					collection = new LCC(this, parts[1]);
					this.collections.ListAdd(collection);
					collection.YQ();
				}
				collection.ListAdd(++id, device.Backup.GetFile(name), ((FAC)device.Packages).UD(parts[1]));
			}
		}

		public BackupMobileDevice Device
		{
			get { return this.device; }
		}

		public UNH PS
		{
			get { return this.collections; }
		}

		/// <summary>The files of every collection.</summary>
		public int PK
		{
			get
			{
				int count = 0;
				foreach (LCC collection in this.collections)
				{
					count += collection.IT.Count;
				}
				return count;
			}
		}

		public JJH IB
		{
			get { return JJH.Application; }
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

		/// <summary>The collections, found by their app's name; the first is the main one.</summary>
		internal class Collections : ZALRELIN.Device.DataItemList<LCC, SNH>, UNH
		{
			public SNH JT
			{
				get { return this.Count > 0 ? this[0] : null; }
			}

			public LCC UD(string name)
			{
				foreach (LCC collection in this)
				{
					if (string.Compare(collection.Title, name, true) == 0)
					{
						return collection;
					}
				}
				return null;
			}

			SNH UNH.UD(string name)
			{
				return this.UD(name);
			}

			public SNH JB(string name, QJH category)
			{
				LCC collection = new LCC(null, name);
				this.Add(collection);
				return collection;
			}

			void UNH.Clear()
			{
				this.Clear();
			}

			bool UNH.UL(SNH item)
			{
				return this.Remove(item);
			}

			void UNH.RemoveAt(int index)
			{
				this.RemoveAt(index);
			}
		}
	}
}
