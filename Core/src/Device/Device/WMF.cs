namespace A
{
	/// <summary>
	/// The info of an Android phone (its HIH): whether it is activation-locked (SY), HY, and
	/// whether its screen is locked (NY); 009_A's YSI reads them as lock codes -31, -37 and -35.
	/// </summary>
	public interface WMF
	{
		bool SY { get; }

		bool HY { get; }

		bool NY { get; }
	}
}
