using System;
using System.Drawing;
using WUL.BlackBerryBackup;

namespace A
{
	/// <summary>
	/// What a backup device is (BackupMobileDevice.DiskUsage, LMH.NC): a backup (its platform), of
	/// the phone its backup tells of, with the system version the device sets.
	/// </summary>
	internal class BAC : HIH
	{
		private readonly BackupMobileDevice device;

		public BAC(BackupMobileDevice device)
		{
			this.device = device;
		}

		public string OSVersion { get; set; }

		public UFE DR
		{
			get { return UFE.BackupFile; }
		}

		/// <summary>The system version as a version, or null when it is none.</summary>
		public Version CR
		{
			get
			{
				Version version;
				return Version.TryParse(this.OSVersion, out version) ? version : null;
			}
		}

		public string DisplayName
		{
			get { return this.device.Name; }
		}

		public string Manufacturer
		{
			get { return this.device.Backup.Manufacturer; }
		}

		public string Model
		{
			get { return this.device.Backup.Model; }
		}

		public string SerialNumber
		{
			get { return this.device.SerialNumber; }
		}

		/// <summary>The serial number, which stands for the phone.</summary>
		public string IMEI
		{
			get { return this.device.SerialNumber; }
		}

		public string Carrier
		{
			get { return string.Empty; }
		}

		public Size ScreenSize
		{
			get { return Size.Empty; }
		}

		public bool HasRoot
		{
			get { return false; }
		}
	}
}
