using System.Collections.Generic;
using System.Drawing;
using System.IO;
using A;
using Xunit;

namespace Tests.Ios
{
	/// <summary>The tag reader (VXF) as the player database reads an uploaded song.</summary>
	public class TagTests
	{
		static PureMP.TagMedia Read(string title, string artist, XYF kind, out bool read)
		{
			string folder = Path.Combine(Path.GetTempPath(), "pt-tags-" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try {
				string song = Path.Combine(folder, "my song.mp3");
				IosPhone.Song(song, title, artist);
				var track = new PureMP.TagMedia();
				var used = new List<string>();
				Bitmap artwork;
				using (Stream stream = File.OpenRead(song))
					read = VXF.I(track, "my song.mp3", stream, kind, folder, used, out artwork);
				Assert.Equal(new[] { track.Location }, used);
				return track;
			} finally {
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void EachImageExtensionGivesItsOwnMimeType()
		{
			Assert.Equal("image/bmp", Syromex.PhoneCare.GetVolumeInfo.GetTheMimeType(".BMP", false));
			Assert.Equal("PNG", Syromex.PhoneCare.GetVolumeInfo.GetTheMimeType(".png", true));
			Assert.Equal("image/gif", Syromex.PhoneCare.GetVolumeInfo.GetMimeType(".gif"));
			Assert.Equal("image/jpeg", Syromex.PhoneCare.GetVolumeInfo.GetMimeType(".jpeg"));
		}

		[Fact]
		public void TheTagsGiveTheTitleAndArtistsAndTheKindItsCode()
		{
			bool read;
			PureMP.TagMedia track = Read("Song", "Ann", XYF.Music, out read);
			Assert.True(read);
			Assert.Equal("Song", track.Name);
			Assert.Equal("Song", track.SortName);
			Assert.Equal("Ann", track.Artist);
			// An artist without an album artist stands for both.
			Assert.Equal("Ann", track.VirtualAlbumArtist);
			Assert.Equal("Ann", track.SortArtist);
			Assert.Equal(YYF.Audio, track.MediaClass);
			Assert.Equal((int)PureMP.MediaType.Audio, track.MediaType);
			Assert.EndsWith(".mp3", track.FilePath);
		}

		[Fact]
		public void ASongWithoutATitleIsNamedAfterItsFileAndAPodcastTakesItsTitleForItsAlbum()
		{
			bool read;
			PureMP.TagMedia track = Read(null, "Ben", XYF.Podcast, out read);
			Assert.True(read);
			Assert.Equal("my song", track.Name);
			Assert.Equal("my song", track.Album);
			Assert.Equal((int)PureMP.MediaType.Podcast, track.MediaType);
		}

		[Fact]
		public void AMusicVideoWithoutAPictureGetsNoKind()
		{
			bool read;
			// A music video must carry a picture: the song has none, so its kind stays unset.
			PureMP.TagMedia track = Read("Clip", "Cy", XYF.MusicVideo, out read);
			Assert.True(read);
			Assert.Equal(0, track.MediaType);
		}
	}
}
