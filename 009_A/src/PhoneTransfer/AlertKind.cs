namespace PhoneTransfer
{
	/// <summary>The alerts a device slot (DeviceController) asks the main window for.</summary>
	public enum AlertKind
	{
		HelperRequired,
		HelperRequiredWithoutRoot,
		UnlockDevice,
		TrustComputer,
		InstallHelper,
		GrantPermission,
		DeviceOccupied,
	}
}
