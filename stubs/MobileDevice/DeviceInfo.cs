// Part of the stand-in for the phone vendor's mobile-device driver library (see MobileDevice.cs):
// what the device tells of itself, from its device.ini (model, serial, os).
using System;

namespace IOSConnection
{
	public sealed class DeviceInfo
	{
		readonly Phone phone;
		string lastRead;

		internal DeviceInfo(Phone phone)
		{
			this.phone = phone;
		}

		public string ProductType {
			get { return phone["model"]; }
		}

		public string SerialNumber {
			get { return phone["serial"]; }
		}

		/// <summary>The device's system version; 0.0 when its os value is no version.</summary>
		public Version Version {
			get {
				Version version;
				return Version.TryParse(phone["os"], out version) ? version : new Version(0, 0);
			}
		}

		/// <summary>True when what the device tells has changed since the last time this was asked.</summary>
		public bool HasChanged()
		{
			string now = ProductType + "\n" + SerialNumber + "\n" + phone["os"];
			bool changed = now != lastRead;
			lastRead = now;
			return changed;
		}

		/// <summary>The name the device is sold under: its model as it tells it.</summary>
		public string GetMarketingName(string hardwareModel)
		{
			return phone["model"];
		}

		internal Phone Phone {
			get { return phone; }
		}
	}
}
