using ZALRELIN.Device;
using Xunit;

namespace Tests.DeviceBases
{
	/// <summary>006_A's lookup lists over its own media items: id (DNH.WC), path (IFileItemInfo).</summary>
	public class LookupListTests
	{
		private static Song NewSong(long id, string path)
		{
			Song song = new Song(null, path);
			song.Id = id;
			return song;
		}

		[Fact]
		public void The_file_list_finds_an_item_by_path_ignoring_case_and_by_boxed_id()
		{
			MobileFileObjectList<Song, Song> files = new MobileFileObjectList<Song, Song>();
			files.ListAdd(NewSong(5L, "/DCIM/a.jpg"));
			files.ListAdd(NewSong(6L, "/DCIM/b.jpg"));

			Assert.Equal(6L, files.FindByPath("/dcim/B.JPG").Id);
			Assert.Null(files.FindByPath("/DCIM/c.jpg"));
			Assert.Equal("/DCIM/a.jpg", files.FindMatchItem(5L).Path);
			// object.Equals compares the boxed type too: an int 5 is not the long 5.
			Assert.Null(files.FindMatchItem(5));
		}
	}
}
