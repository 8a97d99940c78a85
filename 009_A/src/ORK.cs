namespace A
{
	/// <summary>
	/// A file message of the Android package manager (JRI) that the main window shows with its
	/// paths (UQK.LC); the names of its values are not in the code.
	/// </summary>
	public enum ORK
	{
	}
}
