namespace A
{
	/// <summary>
	/// A phone as 008_A's message store (IIC) and contact manager (NIC) see it: its records MC,
	/// which XB gives by kind, and its address book ZB. A backup device (012_A's
	/// BackupMobileDevice) is one, and so is an Android phone.
	/// </summary>
	internal interface KHC
	{
		IRecordSource MC { get; }

		VKH ZB { get; }
	}

	/// <summary>
	/// The records of a phone (KHC.MC): XB gives those of a kind, null when the phone holds none
	/// of them. 012_A's backup file (JWB) is one.
	/// </summary>
	internal interface IRecordSource
	{
		T[] XB<T>();
	}
}
