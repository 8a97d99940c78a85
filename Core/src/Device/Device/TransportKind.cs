namespace A
{
	/// <summary>How a phone is reached (FFE.Transport).</summary>
	public enum TransportKind
	{
		Usb,
		Wifi,
	}
}
