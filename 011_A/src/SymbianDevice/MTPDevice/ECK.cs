namespace SymbianDevice.MTPDevice
{
	/// <summary>
	/// The MTP context DeviceContext keeps (nothing sets it); no file shows a member of it.
	/// </summary>
	internal class ECK
	{
	}
}
