namespace A
{
	/// <summary>
	/// A platform, and the kinds the program and the plug-ins tell apart by it. 009_A's JTI treats
	/// 1, 2 and 64 apart: 1 it restarts after a restore, 64 it refuses as a target; read as iOS,
	/// Android and a backup. Aliases: Ios = iOS; Windows_Phone (002) = WinPhone; BackupFile (012),
	/// YB (002) = BackedUp. The other names have values of their own.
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
		IOS = iOS,
		WindowsPhone = WinPhone,
		ITunesBackup = BackedUp,
	}
}
