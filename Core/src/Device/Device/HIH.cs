using System;

namespace A
{
	/// <summary>
	/// What a phone is: platform DR, OS version CR and the descriptive fields of 002_A's
	/// DeviceInfoField (the base of its JZK), among them the carrier, screen size and root of
	/// 009_A's DeviceController (002_A's RAL reads ScreenSize too).
	/// </summary>
	public interface HIH
	{
		UFE DR { get; }

		Version CR { get; }

		string DisplayName { get; }

		string Manufacturer { get; }

		string Model { get; }

		string SerialNumber { get; }

		string IMEI { get; }

		string OSVersion { get; }

		string Carrier { get; }

		System.Drawing.Size ScreenSize { get; }

		bool HasRoot { get; }
	}
}
