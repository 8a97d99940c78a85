// Stands in for an Android phone and the device plug-in that serves it, neither of which the
// repository holds: the program's device model (LMH) over a phone folder of the device bus
// (DESIGN.md, "Devices"). It is compiled into the program, as it implements the program's device
// model. What the phone holds is served by what the program has for a phone folder: its file
// system is 006_A's MobileFileSystem, its contacts and messages are 008_A's contact manager (NIC)
// and message store (IIC) over the folder's records (contacts.xml, accounts.xml, labels.xml and
// messages.xml, read as 012_A's backup reads its own, and written the same way when the lists are
// saved), its apps are the packages in data/app (user apps) and system/app (system apps), its
// photos and music its media library (AndroidMedia); it has no call log, data exchange or media
// folders.
// Its device.ini is read anew at each look, so the phone can change while it is plugged in:
// - usbdebugging=off, authorized=no: the connect waits for USB debugging, then for the phone to
//   authorize the computer (AndroidConnection);
// - activationlocked=yes, screenlocked=yes and hy=yes: its lock states (WMF: SY, NY and the third,
//   HY, which the code does not name);
// - imei, carrier, rooted=yes: its IMEI (else its serial), carrier and root.
using System;
using System.Drawing;
using System.IO;
using A;
using Devices;
using ZALRELIN.Device;

namespace Android
{
	internal sealed class AndroidPhone : LMH, HIH, WMF, QJK, KHC, IRecordSource, EPH
	{
		/// <summary>Where the phone keeps its user apps and their data, its system apps, and what a computer pushes to it.</summary>
		internal const string UserApps = "data/app", AppData = "data/data", SystemApps = "system/app", Pushed = "data/local/tmp";

		private readonly DGE phone;
		private readonly AndroidConnection connection;
		private readonly MobileFileSystem fileSystem;
		private NIC contacts;
		private IIC messages;
		private AndroidMedia media;
		private RJK syncState;
		private int syncVersion;

		public AndroidPhone(DGE phone)
		{
			this.phone = phone;
			this.fileSystem = new MobileFileSystem(new MobileDevice(phone.WC));
			this.fileSystem.CreateDirectory(Pushed);
			this.connection = new AndroidConnection(this);
		}

		internal DGE Phone
		{
			get { return this.phone; }
		}

		internal MobileFileSystem FileSystem
		{
			get { return this.fileSystem; }
		}

		/// <summary>A value of the phone's device.ini as it is now; "" when it has none (or the phone is gone).</summary>
		internal string this[string key]
		{
			get
			{
				try
				{
					return BusDevice.Read(this.phone.WC)[key];
				}
				catch (IOException)
				{
					return string.Empty;
				}
			}
		}

		internal bool Is(string key, string value)
		{
			return string.Equals(this[key], value, StringComparison.OrdinalIgnoreCase);
		}

		// The device

		public RYD AC
		{
			get { return this.connection; }
		}

		public HIH NC
		{
			get { return this; }
		}

		HMH LMH.MC
		{
			get { return this.fileSystem; }
		}

		/// <summary>The apps, as the phone has them now.</summary>
		public RJH LB
		{
			get { return new AndroidApps(this); }
		}

		public CKH SB
		{
			get { return null; }
		}

		public NKH TB
		{
			get { return null; }
		}

		public NMH GB
		{
			get { return NMH.None; }
		}

		public VKH ZB
		{
			get { return this.contacts ?? (this.contacts = new NIC(this)); }
		}

		public GIH WB
		{
			get { return null; }
		}

		public bool AB
		{
			get { return true; }
		}

		VNH LMH.PB
		{
			get { return this.media ?? (this.media = new AndroidMedia(this)); }
		}

		public AOH OB
		{
			get { return null; }
		}

		public QNH QB
		{
			get { return null; }
		}

		public JOH NB
		{
			get { return this.messages ?? (this.messages = new IIC(this)); }
		}

		public EPH YB
		{
			get { return this; }
		}

		// Its records, as 008_A's lists read them

		IRecordSource KHC.MC
		{
			get { return this; }
		}

		public T[] XB<T>()
		{
			return JWB.Read<T>(name => this.fileSystem.FileExists(name) ? this.fileSystem.OpenFile(name, PUK.Read, FileOptions.None) : null);
		}

		public bool Write<T>(T[] records)
		{
			return JWB.Write(records, name => this.fileSystem.OpenFile(name, PUK.Write, FileOptions.None));
		}

		// Its info

		public UFE DR
		{
			get { return UFE.Android; }
		}

		public Version CR
		{
			get
			{
				Version version;
				return Version.TryParse(this.OSVersion, out version) ? version : new Version();
			}
		}

		public string DisplayName
		{
			get { return this.phone.IC; }
		}

		public string Manufacturer
		{
			get { return this.phone.LU; }
		}

		public string Model
		{
			get { return this.phone.MU; }
		}

		public string SerialNumber
		{
			get { return this.phone.GU; }
		}

		public string IMEI
		{
			get { return this["imei"].Length > 0 ? this["imei"] : this.phone.GU; }
		}

		public string OSVersion
		{
			get { return this["os"]; }
		}

		public string Carrier
		{
			get { return this["carrier"]; }
		}

		/// <summary>The descriptor tells no screen size.</summary>
		public Size ScreenSize
		{
			get { return Size.Empty; }
		}

		public bool HasRoot
		{
			get { return this.Is("rooted", "yes"); }
		}

		public bool SY
		{
			get { return this.Is("activationlocked", "yes"); }
		}

		public bool HY
		{
			get { return this.Is("hy", "yes"); }
		}

		public bool NY
		{
			get { return this.Is("screenlocked", "yes"); }
		}

		/// <summary>The info's load: it is read anew at each look, so it is loaded at once.</summary>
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

		SJK QJK.PB
		{
			get { return SJK.ReadOnly; }
		}

		// Its storage: the system's apps (VC), the rest of the phone's folder (XO), no memory card (YO).

		public FPH VC
		{
			get { return this.Volume(CJH.Internal, SystemApps, false); }
		}

		public FPH XO
		{
			get { return this.Volume(CJH.Internal, string.Empty, true); }
		}

		public FPH YO
		{
			get { return new QAL(); }
		}

		/// <summary>A volume: the bytes its files take plus the disk's free space in all, and that free space (QAL.Z, as the program reads it).</summary>
		private FPH Volume(CJH kind, string key, bool withoutSystem)
		{
			string folder = Path.Combine(this.phone.WC, key);
			long used = 0;
			if (Directory.Exists(folder))
			{
				foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
				{
					if (!withoutSystem || !file.StartsWith(Path.Combine(this.phone.WC, "system") + Path.DirectorySeparatorChar))
					{
						used += new FileInfo(file).Length;
					}
				}
			}
			long free = new DriveInfo(Path.GetFullPath(this.phone.WC)).AvailableFreeSpace;
			QAL volume = new QAL();
			volume.FB(kind, used + free, free, key);
			return volume;
		}
	}
}
