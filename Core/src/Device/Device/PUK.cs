namespace A
{
	/// <summary>How a file is opened (HMH.DB, XIH.FC).</summary>
	public enum PUK
	{
		Read = 0,
		Write = 1,
		ReadWrite = 2,
		RandomAccess = 3,
		MediaThumbnail = 4,
	}
}
