namespace A
{
	/// <summary>
	/// Alignment of a burnt-in subtitle (FDM.Align).
	/// </summary>
	public enum SQM
	{
	}
}
