using A;
using Syromex.iTunes;
using Xunit;

namespace Tests.LibraryDatabase
{
    /// <summary>
    /// Records as the library's collections make them. No library file opens here (see the README),
    /// so they are made directly.
    /// </summary>
    public class RecordTests
    {
        [Fact]
        public void PlaylistKeepsItsItemsAndTheirCountInItsBlock()
        {
            var playlist = new Playlist(5UL, "Mix", GTG.Z, 0xd50);
            Assert.Equal("Mix", playlist.Title);
            Assert.Equal(5UL, playlist.PersistentId);
            playlist.Items.Add(7);
            PlaylistItem live = playlist.Items.Add(9, "Live");
            Assert.Equal(2, playlist.ItemCount);
            Assert.Same(live, playlist.Items.FindByTrackId(9));
            Assert.Equal(2, live.Id);
            Assert.Equal("Live", live.Title);
            Assert.True(playlist.Items.RemoveByTrackId(7));
            Assert.False(playlist.Items.Contains(7));
            Assert.Equal(1, playlist.ItemCount);
        }

        [Fact]
        public void TrackStringsAreTaggedBlocksFoundByKind()
        {
            var track = new TrackItem(1, 9UL, "Song", GTG.I, "/music/song.mp3", "http://feed/1", 44100, 0x2d4);
            Assert.Equal("Song", track.Title);
            Assert.Equal("http://feed/1", track.GetString(IVG.CC));
            Assert.Equal("http://feed/1", track.GetString(IVG.FB));
            track.Artist = "Bänd";
            Assert.Equal("Bänd", track.Strings.en(HohmKind.Artist));
            string genre;
            Assert.False(track.TryGetString(IVG.BB, out genre));
            track.Artist = null;
            Assert.False(track.HasString(IVG.AB));
            Assert.Equal(3, ((LUG) track.Block).Childs.Count);
            Assert.Equal(9UL, track.PersistentId);
        }

        [Fact]
        public void OptionsAreBitZeroOfTheirByteAndOneIsStoredInverted()
        {
            var block = new LUG("opts", new byte[60]);
            var options = new LibraryOptions(block, GTG.Z);
            Assert.True(options.GetOption(BVG.I));
            options.SetOption(BVG.I, false);
            Assert.False(options.GetOption(BVG.I));
            Assert.Equal(1, block.Data[7]);
            Assert.False(options.GetOption(BVG.HB));
            options.SetOption(BVG.HB, true);
            Assert.Equal(1, block.Data[52]);
        }
    }
}
