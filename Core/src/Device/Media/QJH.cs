namespace A
{
	/// <summary>
	/// The category of a folder. 009_A's EUI fixes three values: it copies every item into the
	/// category 1 folder of a target that keeps no paths, copies a category 2 folder into the
	/// target's main one (JT), and skips category 4 folders. 001_A's main folder is AB (its JT makes
	/// one of category AB): 2. I (011_A's shared album) is 1. 4 is 012_A's albums, which name no
	/// member. 011_A names the same three categories twice, in its picture scan (CFK, FFK) and its
	/// document scan (DGK, SymbianAlbum), with the same markers and album ids: Camera and NamedCache
	/// are I, Gallery and Temp are None, FileSystem is Z. No file pairs the other names with these or
	/// with one another: values of their own.
	/// </summary>
	public enum QJH
	{
		None = 0,
		I = 1,
		AB = 2,
		Z = 5,
		Application = 6,
		Audio = 7,
		Inbox = 11,
		Media = 12,
		Photos = 14,
		SentItems = 15,

		Camera = I,
		NamedCache = I,
		Gallery = None,
		Temp = None,
		FileSystem = Z,
	}
}
