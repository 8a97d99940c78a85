namespace A
{
	/// <summary>
	/// How the engine treats an error in an output stream (GDM.I).
	/// </summary>
	public enum BPC
	{
	}
}
