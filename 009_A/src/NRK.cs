namespace A
{
	/// <summary>
	/// A notice of the Android package manager (JRI) that the main window shows (UQK.AC); the names
	/// of its values are not in the code.
	/// </summary>
	public enum NRK
	{
	}
}
