namespace ZALRELIN.Device
{
	/// <summary>
	/// The category of a media item (YIH.TK). 002_A gives its app files (MediaCategoryType)2.
	/// Aliases: None = AB (012) = NA (011); Photo = Photos = Picture; BA (011) = Music.
	/// </summary>
	public enum MediaCategoryType
	{
		None = 0,
		Music = 1,
		Media = 2,
		Photo = 3,
		Video = 4,
		Movie = 5,
		MusicVideo = 6,
		TVShow = 7,
		MovieRental = 8,
		HomeVideo = 9,
		Podcast = 10,
		Audiobook = 11,
		iTunesUInversity = 12,
		MyDocs = 13,

		AB = None,
		NA = None,
		Photos = Photo,
		Picture = Photo,
		BA = Music,
	}
}
