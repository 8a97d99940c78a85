namespace PhoneTransfer
{
	/// <summary>What a device slot's panel shows, after the slot's state (DeviceController.SetState).</summary>
	public enum PanelView
	{
		Empty,
		Connecting,
		Ready,
		Failed,
		BackupReady,
	}
}
