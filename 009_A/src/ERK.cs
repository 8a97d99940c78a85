namespace A
{
	/// <summary>
	/// The kind of an alert that the main window controller makes (UQK.PB, UQK.QB). JTI also asks
	/// for kinds 7 (the destination lacks space) and 23 (a backup cannot take the copy), whose
	/// names are not in the code; they are left without a member.
	/// </summary>
	public enum ERK
	{
		Information = 0,
		ErrorQuestion = 1,
		ContinueQuestion = 2,
		StopQuestion = 3,
		TransferFailed = 4,
		CancelTransferring = 5,
		DeviceDisconnected = 6,
		DeviceLocked = 8,
		ActivationLocked = 9,
		FindMyPhoneOn = 10,
		WipeFailed = 11,
		DevicesReachedMaxNum = 12,
		ItunesNotInstalled = 13,
		PkgPlatformDiffrentForWin_MAC = 14,
		PkgPlatformDiffrentForMAC_WIN = 15,
	}
}
