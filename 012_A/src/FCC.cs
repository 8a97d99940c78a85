using System.IO;
using WUL.BlackBerryBackup;

namespace A
{
	/// <summary>
	/// The storage of a backup device (BackupMobileDevice.JavaVirtualMachine, LMH.YB): one volume,
	/// the folder its backup's files are in, as large as they are and with no room left (a backup
	/// is not written to). It stands for the phone's memory (VC), its media card (XO) and its
	/// accounts' store (YO). Its figures are taken when asked, so its load (which the transfer
	/// asks of its source) ends at once.
	/// </summary>
	internal class FCC : EPH, QJK
	{
		private readonly Volume volume;
		private RJK syncState;
		private int syncVersion;

		public FCC(BackupMobileDevice device)
		{
			this.volume = new Volume(device.Backup);
		}

		public MMK KB(BKK callback, object state)
		{
			this.syncState = RJK.Completed;
			this.syncVersion++;
			return new GMK(true, callback, state);
		}

		public RJK SyncState
		{
			get { return this.syncState; }
		}

		public int SyncVersion
		{
			get { return this.syncVersion; }
		}

		public SJK PB
		{
			get { return SJK.ReadOnly; }
		}

		public FPH VC
		{
			get { return this.volume; }
		}

		public FPH XO
		{
			get { return this.volume; }
		}

		public FPH YO
		{
			get { return this.volume; }
		}

		/// <summary>The folder of a backup's files: I its size, Z the room left, CB its path.</summary>
		internal class Volume : FPH
		{
			private readonly JWB backup;

			public Volume(JWB backup)
			{
				this.backup = backup;
			}

			public long I
			{
				get
				{
					long size = 0;
					foreach (string name in this.backup.Files)
					{
						size += new FileInfo(this.backup.GetFile(name)).Length;
					}
					return size;
				}
			}

			public long Z
			{
				get { return 0; }
			}

			public string CB
			{
				get { return this.backup.Folder; }
			}
		}
	}
}
