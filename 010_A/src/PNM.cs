namespace A
{
	/// <summary>
	/// Video interpolation mode (ODM.InterpolationMode).
	/// </summary>
	public enum PNM
	{
	}
}
