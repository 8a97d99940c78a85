namespace A
{
	/// <summary>
	/// The transfer mode: which phones go in the source and destination slots (QSI), and how the
	/// transfer table shows (UQK.JD). None leaves the mode (CVI.KB).
	/// </summary>
	public enum JRK
	{
		None = 0,
		Nop = 1,
		IOS = 2,
		IOS_ForDetect = 3,
		Android = 4,
		WPIOS = 5,
		Default = 6,
	}
}
