namespace A
{
	/// <summary>
	/// Aspect of the video (ODM.Aspect).
	/// </summary>
	public enum TNM
	{
	}
}
