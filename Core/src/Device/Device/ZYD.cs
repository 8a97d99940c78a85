namespace A
{
	/// <summary>
	/// The state of a connection (RYD.ED; IZD.I). Aliases of Connected, the state in which each part
	/// goes on with its phone: HZ (001), CK (002: its offline device once made) and DEVICEFILTER (002:
	/// it opens the phone's files then).
	/// </summary>
	public enum ZYD
	{
		Disconnected = 0,
		Connected = 1,
		LockDown = 2,
		Connecting = 3,
		Authorized = 4,
		Occupied = 5,
		GuideRequired = 6,
		Pairing = 7,
		PairingRefused = 8,
		PasscodeLocked = 9,
		ReconnectFailed = 10,
		TrustRequired = 11,
		UnsupportedMode = 12,
		DriverRestartBlocked = 13,

		HZ = Connected,
		CK = Connected,
		DEVICEFILTER = Connected,
	}
}
