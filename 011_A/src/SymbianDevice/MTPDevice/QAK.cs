namespace SymbianDevice.MTPDevice
{
	/// <summary>
	/// The target that the MTP request structures (MtpCopyRequest, MtpReadRequest) embed; no file
	/// shows a member of it.
	/// </summary>
	internal struct QAK
	{
	}
}
