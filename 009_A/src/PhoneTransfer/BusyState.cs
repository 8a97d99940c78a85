namespace PhoneTransfer
{
	/// <summary>Whether the main window shows that an operation runs on the phone.</summary>
	public enum BusyState
	{
		None,
		Busy,
	}
}
