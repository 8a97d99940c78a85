namespace A
{
	/// <summary>
	/// The category of a folder. 009_A's EUI fixes three values: it copies every item into the
	/// category 1 folder of a target that keeps no paths, copies a category 2 folder into the
	/// target's main one (JT), and skips category 4 folders. 001_A's main folder is AB (its JT makes
	/// one of category AB): 2. I (011_A's shared album) is 1. 4 is 012_A's albums, which name no
	/// member. No file pairs the other names with these or with one another: values of their own.
	/// </summary>
	public enum QJH
	{
		None = 0,
		I = 1,
		AB = 2,
		Z = 5,
		Application = 6,
		Audio = 7,
		Camera = 8,
		FileSystem = 9,
		Gallery = 10,
		Inbox = 11,
		Media = 12,
		NamedCache = 13,
		Photos = 14,
		SentItems = 15,
		Temp = 16,
	}
}
