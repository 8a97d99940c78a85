namespace A
{
	/// <summary>
	/// The kind of a message (or of a playlist, when 009_A's DUI copies one): 009_A's JTI counts
	/// kinds 0, 1 and 2 apart; 002_A notes that 0 is an incoming message. Aliases: I (011) = Sms =
	/// Regular = Incoming; Z (011) = Mms; Master = 2.
	/// </summary>
	public enum SOH
	{
		Sms = 0,
		Mms = 1,
		Master = 2,

		I = Sms,
		Regular = Sms,
		Incoming = Sms,
		Z = Mms,
	}
}
