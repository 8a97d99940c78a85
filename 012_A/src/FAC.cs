using System.Collections.Generic;
using System.IO;
using WUL.BlackBerryBackup;

namespace A
{
	/// <summary>
	/// The app packages of a backup device (BackupMobileDevice.Packages, LMH.PB): each file of its
	/// backup under packages/ (GAC), read when it is made. An app's files (LCC) name the package of
	/// their app as their source. Packages make no playlists (SI).
	/// </summary>
	internal class FAC : VNH, FJH
	{
		private readonly BackupMobileDevice device;
		private readonly Packages packages = new Packages();

		public FAC(BackupMobileDevice device)
		{
			this.device = device;
			if (device.IsValid)
			{
				foreach (string name in device.Backup.Files)
				{
					if (name.StartsWith("packages/"))
					{
						this.packages.Add(new GAC(this, device.Backup.GetFile(name)));
					}
				}
			}
		}

		public BackupMobileDevice Device
		{
			get { return this.device; }
		}

		public WNH KL
		{
			get { return this.packages; }
		}

		public LNH SI
		{
			get { return null; }
		}

		/// <summary>The package of an app, by its name; null when the backup holds none.</summary>
		public GAC UD(string app)
		{
			foreach (GAC package in this.packages)
			{
				if (string.Compare(package.GC, app, true) == 0)
				{
					return package;
				}
			}
			return null;
		}

		/// <summary>The packages, found by their file's path.</summary>
		internal class Packages : List<XNH>, WNH
		{
			public XNH UD(object id)
			{
				foreach (GAC package in this)
				{
					if (package.NC == (string)id)
					{
						return package;
					}
				}
				return null;
			}

			/// <summary>A package of the name given, not yet in the backup.</summary>
			public XNH JB(string name, ZALRELIN.Device.MediaCategoryType category)
			{
				GAC package = new GAC(null, name);
				this.Add(package);
				return package;
			}

			/// <summary>A backup is not written to: the package only leaves the list.</summary>
			public bool TL(XNH item)
			{
				return this.Remove(item);
			}

			public bool UL(XNH item)
			{
				return this.Remove(item);
			}

			XNH WNH.this[int index]
			{
				get { return this[index]; }
			}
		}
	}
}
