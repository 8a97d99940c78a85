using System.Drawing;

namespace A
{
	/// <summary>
	/// The file format a data set takes (IJH.HB), as the plug-ins ask for it: AB(platform) for what a
	/// platform's library takes as a whole (001_A's music library, 002_A's), AB(screen, media type,
	/// platform) for media of a type on a screen of that size. Sound is taken as MP3, pictures that
	/// move as MP4 (sized for the screen); other media have no format of their own (null extension:
	/// any file is taken as it is).
	/// </summary>
	public static class MYH
	{
		public static OIH AB(UFE platform)
		{
			return new Format(platform, ZALRELIN.Device.MediaType.Audio, Size.Empty);
		}

		public static OIH AB(Size screen, ZALRELIN.Device.MediaType type, UFE platform)
		{
			return new Format(platform, type, screen);
		}

		private sealed class Format : OIH
		{
			private readonly ZALRELIN.Device.MediaType type;

			public Format(UFE platform, ZALRELIN.Device.MediaType type, Size screen)
			{
				this.Platform = platform;
				this.type = type;
				this.Screen = screen;
			}

			public UFE Platform { get; private set; }

			public Size Screen { get; private set; }

			public string FormatExt
			{
				get
				{
					switch (this.type)
					{
						case ZALRELIN.Device.MediaType.Audio:
						case ZALRELIN.Device.MediaType.Music:
							return ".mp3";
						case ZALRELIN.Device.MediaType.Video:
						case ZALRELIN.Device.MediaType.AudioVideo:
						case ZALRELIN.Device.MediaType.Movie:
							return ".mp4";
					}
					return null;
				}
			}
		}
	}
}
