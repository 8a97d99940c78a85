namespace SymbianDevice.MTPDevice
{
	/// <summary>
	/// The MTP devices DeviceList keeps (nothing sets it); no file shows a member of it.
	/// </summary>
	internal class NBK
	{
	}
}
