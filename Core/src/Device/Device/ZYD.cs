namespace A
{
	/// <summary>The state of a connection (RYD.ED; IZD.I). Aliases: HZ (001) = Connected = CK (002) = DEVICEFILTER (002).</summary>
	public enum ZYD
	{
		Disconnected = 0,
		Connected = 1,
		LockDown = 2,

		HZ = Connected,
		CK = Connected,
		DEVICEFILTER = Connected,
	}
}
