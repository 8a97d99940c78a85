using System;
using A;

namespace WUL.BlackBerryBackup
{
	/// <summary>
	/// ¤<summary>
	/// 	An implementation of IMobileDevice for Backup files
	/// </summary>
	/// </summary>

	internal class BackupMobileDevice : LMH, AXB, KHC, IDisposable
	{
		#region Instance Variables

		private ZXB controller;
		private JWB backup;
		private BAC diskUsage;
		private FCC javaVirtualMachine;
		private SAC osVersion;
		object syncLock = new object();
		private OXB model;
		private CCC kind;
		private BackupExchangeManager dataExchange;
		private FAC packages;
		private ICC backupRestore;
		private IBC voiceNotes;
		private UAC screenShots;
		private TXB configuration;
		private AYB wifiSync;
		KWB readKind;

		#endregion Instance Variables

		/// <summary>
		/// ¤<summary>
		/// 	Create an instance for the specified backup</summary>
		/// </summary>
		///
		/// <param name="backup">
		/// ¤<summary>
		/// 	The backup from which this device is from</param>
		/// </summary>

		public BackupMobileDevice(JWB backup)
		{
			// controller is built first from this instance and the backup; the Controller property
			// hands it out as is.
			this.controller = new ZXB(this, backup);
			this.backup = backup;
			// ReadKind is captured once here, and later ReadKind reads return this value.
			readKind = backup.ReadKind;

			// Reading DiskUsage creates the disk usage manager now, because the getter never
			// returns null. This lets its OSVersion be set from the backup.
			if (DiskUsage != null)
				diskUsage.OSVersion = backup.KB;
		}

		#region IDisposable Implementation

		/// <summary>
		/// ¤<summary>
		/// 	Performs application-defined tasks associated with freeing,
		/// 	releasing, or resetting unmanaged resources.</summary>
		/// </summary>

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Nothing is released; Dispose only suppresses finalization.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposing)
			{
			}
		}

		#endregion IDisposable Implementation

		#region IMobileDevice Implementation

		public System.Drawing.Bitmap GetImage()
		{
			// A backup provides no device image, so callers get null.
			return null;
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets the ICMD by which this IMobileDevice is controlled.
		/// 	Never <see langword="null"/>.</summary>
		/// </summary>

		RYD LMH.AC
		{
			get { return Controller; }
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets the ICMD by which this Device is controlled.
		/// 	Never <see langword="null"/>.</summary>
		/// </summary>

		public ZXB Controller
		{
			get { return controller; }
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets the Kind of Device
		/// 	<para>
		/// 		Example: BlackBerry PlayBook
		/// 	</para>
		/// </summary>
		/// </summary>

		internal CCC Kind
		{
			get
			{
				// Kind, Model and OSVersion are created on first use from backup.MB, the same
				// value Name returns. Only OSVersion takes syncLock; the other lazy getters do not
				// lock.
				if (kind == null)
				{
					kind = new CCC(backup.MB);
				}

				return kind;
			}
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets the Model of Device
		/// 	<para>Example: BlackBerry PlayBook 16 GB</para>
		/// </summary>
		/// </summary>

		internal OXB Model
		{
			get
			{
				if (model == null)
				{
					// Model reads backup.ReadKind at this point, rather than the value captured in
					// the constructor.
					model = new OXB(backup.MB, backup.ReadKind);
				}

				return model;
			}
		}

		internal SAC OSVersion
		{
			get
			{
				lock (syncLock)
				{
					if (null == osVersion)
					{
						osVersion = new SAC(backup.MB);
					}
					return osVersion;
				}
			}
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets the serial number of this Device
		/// 	<para>
		/// 		This serial number is unique to the device and may be
		/// 		used to correlate the device between multiple connections.
		/// </para></summary>
		/// </summary>
		///
		/// <value>
		/// 	The serial number of this device.
		///</value>

		public string SerialNumber
		{
			get { return backup.I; }
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets a human readable version of the Device name
		/// 	<para>Example: PlayBook001</para>
		/// </summary>
		/// </summary>

		public string Name
		{
			get { return backup.MB; }
			// The device is read-only, so assigned names are ignored.
			set
			{
			}
		}

		public RJH Information
		{
			// No device information is available from a backup file.
			get { return null; }
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets the mobile data transfer protocol exchange manager.</summary>
		/// </summary>

		public CKH DataExchange
		{
			get
			{
				if (null == dataExchange)
				{
					// Created once and kept, so the same manager and its lists are reused across
					// calls.
					dataExchange = new BackupExchangeManager(this);
				}

				return dataExchange;
			}
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets the configuration plist protocol exchange manager.</summary>
		/// </summary>

		public NKH Configuration
		{
			get
			{
				if (null == configuration)
				{
					// Configuration and WifiSync are both keyed by the device Name.
					configuration = new TXB(this, Name);
				}

				return configuration;
			}
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets the type of mobile device
		/// </summary>
		/// </summary>

		public NMH DeviceType
		{
			get { return NMH.BlackBerry10; }
		}

		public YYD ConnectionType
		{
			get { return YYD.Backup; }
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets a PropertyValueInt32 by which Wi-Fi Synchronisation is set
		/// </summary>
		/// </summary>

		public VKH WifiSync
		{
			get
			{
				if (null == wifiSync)
				{
					wifiSync = new AYB(this, Name);
				}

				return wifiSync;
			}
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets a manager for wireless synchronisation</summary>
		/// </summary>

		public GIH WirelessSync
		{
			// Wireless sync and the LMH.MC manager are not offered for backups and return null.
			get { return null; }
		}

		HIH LMH.NC
		{
			get { return DiskUsage; }
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets a manager for querying disk usage</summary>
		/// </summary>

		public BAC DiskUsage
		{
			get
			{
				if (null == diskUsage)
				{
					diskUsage = new BAC(this);
				}
				return diskUsage;
			}
		}

		HMH LMH.MC
		{
			get { return null; }
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets whether this device is supported
		/// </summary>
		/// </summary>

		public bool IsSupported
		{
			get { return true; }
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets the retrieving and installing packages manager
		/// 	(such as application installations)</summary>
		/// </summary>

		public VNH Packages
		{
			get
			{
				if (null == packages)
				{
					packages = new FAC(this);
				}

				return packages;
			}
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets a screen shot manager for the device
		/// </summary>
		/// </summary>

		public AOH ScreenShots
		{
			get
			{
				if (screenShots == null)
					screenShots = new UAC(this);

				return screenShots;
			}
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets a manager of voice notes</summary>
		/// </summary>

		public JOH VoiceNotes
		{
			get
			{
				if (null == voiceNotes)
				{
					voiceNotes = new IBC(this);
				}

				return voiceNotes;
			}
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets the BlackBerry Java virtual machine
		/// 	<para>
		/// 		This manages the installing and debugging of applications.
		/// 	</para>
		/// </summary></summary>

		public EPH JavaVirtualMachine
		{
			get
			{
				if (javaVirtualMachine == null)
				{
					javaVirtualMachine = new FCC(this);
				}

				return javaVirtualMachine;
			}
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets the manager for restoring and backing up files</summary>
		/// </summary>

		public QNH BackupRestore
		{
			get
			{
				if (backupRestore == null)
				{
					backupRestore = new ICC(this);
				}

				return backupRestore;
			}
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets how the mobile device file is read</summary>
		/// </summary>

		public KWB ReadKind
		{
			get { return readKind; }
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets whether this IMobileDevice instance has valid data</summary>
		/// </summary>

		public bool IsValid
		{
			// Forwarded from the backup. BackupExchangeManager loads nothing while this is false.
			get { return backup.FB; }
		}

		/// <summary>
		/// 	Gets the backup this device is from</summary>

		internal JWB Backup
		{
			get { return backup; }
		}

		// LMH's names for the members above.
		RJH LMH.LB => Information;
		CKH LMH.SB => DataExchange;
		NKH LMH.TB => Configuration;
		NMH LMH.GB => DeviceType;
		VKH LMH.ZB => WifiSync;
		GIH LMH.WB => WirelessSync;
		bool LMH.AB => IsSupported;
		VNH LMH.PB => Packages;
		AOH LMH.OB => ScreenShots;
		JOH LMH.NB => VoiceNotes;
		EPH LMH.YB => JavaVirtualMachine;
		QNH LMH.QB => BackupRestore;

		// The names of the address book and the message store (AXB) and of 008_A's (KHC).
		bool AXB.PC => IsValid;
		JWB AXB.QC => Backup;
		IRecordSource KHC.MC => Backup;
		VKH KHC.ZB => WifiSync;

		#endregion IMobileDevice Implementation
	}
}
