// Part of the stand-in for the phone vendor's mobile-device driver library (see MobileDevice.cs):
// the library itself, its version and its calls on a device in recovery mode.
using System;

namespace IOSConnection
{
	public static class MobileDeviceLibrary
	{
		/// <summary>The version of this stand-in library.</summary>
		public static Version Version {
			get { return new Version(12, 1); }
		}

		/// <summary>Whether the library sees the device (it is plugged in).</summary>
		public static bool IsAttached(DeviceInfo device)
		{
			return device.Phone.IsPresent;
		}

		/// <summary>The device in recovery mode at this path (its folder), or null when there is none.</summary>
		public static RecoveryDevice OpenRecoveryDevice(string path)
		{
			var phone = new Phone(path);
			return phone.IsPresent && phone.Is("mode", "recovery") ? new RecoveryDevice(phone) : null;
		}

		public static bool SetAutoBoot(RecoveryDevice device, bool autoBoot)
		{
			if (device.Phone == null || !device.Phone.IsPresent)
				return false;
			device.AutoBoot = autoBoot;
			return true;
		}

		/// <summary>Reboots the device: with auto-boot it comes back in its normal mode.</summary>
		public static bool Reboot(RecoveryDevice device)
		{
			if (device.Phone == null || !device.Phone.IsPresent)
				return false;
			if (device.AutoBoot)
				device.Phone.Set("mode", "normal");
			return true;
		}
	}

	public sealed class RecoveryDevice
	{
		internal RecoveryDevice(Phone phone)
		{
			Phone = phone;
		}

		internal Phone Phone { get; private set; }

		internal bool AutoBoot { get; set; }

		public void Close()
		{
			Phone = null;
		}
	}
}
