using System;

namespace A
{
	/// <summary>
	/// What a phone is: platform DR, OS version CR and the descriptive fields of 002_A's
	/// DeviceInfoField (the base of its JZK).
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
	}
}
