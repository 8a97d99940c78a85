// Part of the Android phone's stand-in (see AndroidPhone.cs): its apps (LMH.LB and its AP), the
// packages in the phone folder's data/app (user apps) and system/app (system apps, which stay), as
// the folder has them when the list is made or loaded anew (KB). An app is known by its package's
// file name: its id and name are that name without the extension; its version is not known (the
// package is not read). Installing (WB) copies a package onto the phone through its file system.
using System.Collections.Generic;
using System.IO;
using A;
using ZALRELIN.Device;

namespace Android
{
	internal sealed class AndroidApps : List<UJH>, RJH, TJH, QJK
	{
		private readonly AndroidPhone phone;
		private RJK syncState;
		private int syncVersion;

		public AndroidApps(AndroidPhone phone)
		{
			this.phone = phone;
			this.Load();
		}

		public TJH AP
		{
			get { return this; }
		}

		/// <summary>The app of a package file name; one that is not on the phone is installed in data/app.</summary>
		public UJH JB(string name)
		{
			foreach (App app in this)
			{
				if (string.Equals(Path.GetFileName(app.Key), name, System.StringComparison.OrdinalIgnoreCase))
				{
					return app;
				}
			}
			return new App(this.phone, AndroidPhone.UserApps + "/" + name, false);
		}

		public MMK KB(BKK callback, object state)
		{
			this.Load();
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
			get { return SJK.Pull | SJK.Push; }
		}

		private void Load()
		{
			this.Clear();
			foreach (string folder in new[] { AndroidPhone.UserApps, AndroidPhone.SystemApps })
			{
				if (Directory.Exists(Path.Combine(this.phone.Phone.WC, folder)))
				{
					foreach (IFileSystemEntry file in this.phone.FileSystem.GetFiles(folder))
					{
						this.Add(new App(this.phone, file.Path, folder == AndroidPhone.SystemApps));
					}
				}
			}
		}

		private sealed class App : UJH
		{
			private readonly AndroidPhone phone;
			private readonly string key;
			private readonly bool system;

			public App(AndroidPhone phone, string key, bool system)
			{
				this.phone = phone;
				this.key = key;
				this.system = system;
			}

			public string Key
			{
				get { return this.key; }
			}

			public string HC
			{
				get { return Path.GetFileNameWithoutExtension(this.key); }
			}

			public string IC
			{
				get { return this.HC; }
			}

			public string QC
			{
				get { return string.Empty; }
			}

			public bool ZC
			{
				get { return this.system; }
			}

			public ZJH YC
			{
				get { return ZJH.None; }
			}

			/// <summary>Installs the package of the source: it is copied to the app's place on the phone.</summary>
			public MMK WB(ZYJ source, ZJH flags, AKH mode, BKK callback, object state)
			{
				return this.phone.FileSystem.SaveFileAsync(this.key, source, callback, state);
			}
		}
	}
}
