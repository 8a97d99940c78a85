namespace ZALRELIN.Device
{
	/// <summary>
	/// The category of a media item (YIH.TK). 002_A gives its app files (MediaCategoryType)2, which
	/// no member names. 012_A tells Photos (in its Photos folder) from Picture (elsewhere). Aliases:
	/// AB (012's record default) = NA (011's pictures) = None; BA (011's music tracks) = Music.
	/// </summary>
	public enum MediaCategoryType
	{
		None = 0,
		Music = 1,
		Photo = 3,
		Photos = 4,
		Picture = 5,
		Video = 6,
		Movie = 7,
		MusicVideo = 8,
		TVShow = 9,
		MovieRental = 10,
		HomeVideo = 11,
		Podcast = 12,
		Audiobook = 13,
		iTunesUInversity = 14,
		MyDocs = 15,
		Media = 16,

		AB = None,
		NA = None,
		BA = Music,
	}
}
