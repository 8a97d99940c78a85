namespace A
{
	/// <summary>
	/// MPEG format of the video (ODM.MpegFormat).
	/// </summary>
	public enum RNM
	{
	}
}
