namespace A
{
	/// <summary>The kind of a call (002_A's call log).</summary>
	public enum RKH
	{
		UnknownCallType = 0,
		IncomingCallType = 1,
		OutgoingCallType = 2,
		MissedCallType = 3,
	}
}
