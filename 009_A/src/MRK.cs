namespace A
{
	/// <summary>
	/// A message of the Android package manager (JRI) that the main window shows (UQK.CC); the
	/// names of its values are not in the code.
	/// </summary>
	public enum MRK
	{
	}
}
