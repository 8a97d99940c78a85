namespace ZALRELIN.Device
{
	/// <summary>
	/// The kind of a media file (WIH.AD). 009_A's JTI counts 0 (other), 1 (audio), 2 (TV), 4
	/// (movie), 16 (music) and 256 (ringtone) apart. Media is Music: 001_A's SCG names Media where
	/// its readable twin names Music. Aliases: NoDataType (001), Z (012) = Other; Image, Photo =
	/// Picture. AudioVideo (001) and Picture have values of their own.
	/// 001_A's own A.MediaType (the player database's kinds) is another enum; it lives in PureMP.
	/// </summary>
	public enum MediaType
	{
		Other = 0,
		Audio = 1,
		Video = 2,
		AudioVideo = 3,
		Movie = 4,
		Picture = 8,
		Music = 16,
		Ringtone = 256,

		NoDataType = Other,
		Z = Other,
		Image = Picture,
		Photo = Picture,
		Media = Music,
	}
}
