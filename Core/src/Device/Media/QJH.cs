namespace A
{
	/// <summary>
	/// The category of a folder. 009_A's EUI compares with (QJH)1, 2 and 4. Aliases: I (011) =
	/// Camera = Gallery = Photos = 1; Z (011) = Media = Audio = 2; AB (001) = Application = 4.
	/// </summary>
	public enum QJH
	{
		None = 0,
		Camera = 1,
		Media = 2,
		Application = 4,
		Inbox = 8,
		SentItems = 16,
		FileSystem = 32,
		NamedCache = 64,
		Temp = 128,

		I = Camera,
		Gallery = Camera,
		Photos = Camera,
		Z = Media,
		Audio = Media,
		AB = Application,
	}
}
