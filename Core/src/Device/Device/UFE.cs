namespace A
{
	/// <summary>
	/// A platform, and the kinds the program and the plug-ins tell apart by it. 009_A's JTI fixes 1
	/// (the platform it restarts after a restore, iOS), 2 (Android) and 64 (a backup: refused as a
	/// target). Aliases: Ios = iOS; Windows_Phone (002) = WinPhone; BackupFile (012), YB (002) =
	/// BackedUp.
	/// </summary>
	public enum UFE
	{
		None = 0,
		iOS = 1,
		Android = 2,
		WinPhone = 4,
		Symbian = 8,
		LockDown = 16,
		NotPaired = 32,
		BackedUp = 64,
		All = 128,
		PhoneTransfer = 256,
		Standard = 512,
		AB = 1024,
		BigApplication = 2048,

		Ios = iOS,
		Windows_Phone = WinPhone,
		BackupFile = BackedUp,
		YB = BackedUp,
	}
}
