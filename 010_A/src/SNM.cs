namespace A
{
	/// <summary>
	/// TV norm of the video (ODM.Norm).
	/// </summary>
	public enum SNM
	{
	}
}
