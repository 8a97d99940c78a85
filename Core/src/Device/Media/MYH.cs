using System.Drawing;
using MediaType = ZALRELIN.Device.MediaType;

namespace A
{
	/// <summary>
	/// The file format a phone takes a kind of media in (IJH.HB): AB(platform) that of its music
	/// library (001_A's, 002_A's), AB(screen, type, platform) that of a media type (sound .mp3, video .mp4, picture .jpg;
	/// no extension for other kinds). The platform and screen do not change it here.
	/// </summary>
	public static class MYH
	{
		public static OIH AB(UFE platform)
		{
			return AB(Size.Empty, MediaType.Audio, platform);
		}

		public static OIH AB(Size screen, MediaType type, UFE platform)
		{
			switch (type)
			{
				case MediaType.Audio:
				case MediaType.Music:
				case MediaType.Ringtone:
					return new Format(".mp3");
				case MediaType.Video:
				case MediaType.AudioVideo:
				case MediaType.Movie:
					return new Format(".mp4");
				case MediaType.Picture:
					return new Format(".jpg");
			}
			return new Format(null);
		}

		private sealed class Format : OIH
		{
			public Format(string extension)
			{
				this.FormatExt = extension;
			}

			public string FormatExt { get; private set; }
		}
	}
}
