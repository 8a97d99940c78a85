namespace A
{
	/// <summary>
	/// A phone as 008_A's message store (IIC) and contact manager (NIC) see it: its records MC,
	/// which XB gives by kind, and its address book ZB. A backup device (012_A's
	/// BackupMobileDevice) is one.
	/// </summary>
	internal interface KHC
	{
		JWB MC { get; }

		VKH ZB { get; }
	}
}
