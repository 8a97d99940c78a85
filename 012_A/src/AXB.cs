namespace A
{
	/// <summary>
	/// A backup as its managers see it (BackupMobileDevice; 012_A's address book and message store):
	/// PC whether it was read, QC the backup itself.
	/// </summary>
	internal interface AXB
	{
		bool PC { get; }

		JWB QC { get; }
	}
}
