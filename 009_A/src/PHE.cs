namespace A
{
	/// <summary>
	/// Holds the program's device manager (PhoneTransfer.DeviceManager.Instance): the phones
	/// connected, as devices.
	/// </summary>
	internal sealed class PHE
	{
		internal static readonly PhoneTransfer.DeviceManager I = PhoneTransfer.DeviceManager.Instance;
	}
}
