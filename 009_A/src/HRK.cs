namespace A
{
	/// <summary>
	/// The kind of an account event that the main window reports (TQK.I); DVI records each kind
	/// through its own GUI call.
	/// </summary>
	public enum HRK
	{
		Idi = 0,
		Idx = 1,
		Iwp = 2,
	}
}
