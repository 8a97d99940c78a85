namespace PhoneTransfer
{
	/// <summary>
	/// A panel of the connect window: the left one is the source's (XQK.Source), the right one the
	/// destination's (XQK.Destination), which the flow nComputerPhone drives.
	/// </summary>
	public enum PanelSide
	{
		Left,
		Right,
	}
}
