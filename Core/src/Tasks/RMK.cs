namespace A
{
	/// <summary>
	/// The level of a step event (RNK.Level, also PNK.HB). 009_A shows an alert for Error (Notify.cs)
	/// and an error text for Failed (DUI): both are the failed level.
	/// </summary>
	public enum RMK
	{
		Error = 1,

		Failed = Error,
	}
}
