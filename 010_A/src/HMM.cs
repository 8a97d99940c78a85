namespace A
{
	/// <summary>
	/// Kind of an output stream (HDM.EB).
	/// </summary>
	public enum HMM
	{
	}
}
