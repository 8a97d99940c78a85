using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using A;
using Tests.Program;
using Xunit;

namespace Tests.Ios
{
	/// <summary>The jobs of the iOS phone's media library and storage, on a phone the device manager made.</summary>
	[Collection(DeviceTests.Collection)]
	public class LibraryTests
	{
		static SCG Loaded(IosPhone phone)
		{
			Assert.True(phone.Connect());
			SCG music = phone.Device.PB;
			Assert.True(music.KB(null, null).FE(20000));
			return music;
		}

		[Fact]
		public void ThePhoneConnectsAndItsMusicLibraryListsTheTracksWithTheirTags()
		{
			using (var phone = new IosPhone()) {
				SCG music = Loaded(phone);
				Assert.Equal(ZYD.Connected, phone.Device.AC.ED);
				Assert.Equal(RJK.Completed, music.SyncState);
				XCG[] tracks = music.KL.Cast<XCG>().ToArray();
				Assert.Equal(new[] { "One", "Two", null }, tracks.Select(t => t.GC));
				Assert.Equal(new[] { "Ann", "Ben", "Cy" }, tracks.Select(t => t.UK));
				Assert.Equal(2, music.WI.Count);
			}
		}

		[Fact]
		public void ASongUploadedIsReadForItsTagsCopiedToThePhoneAndKeptInItsDatabase()
		{
			using (var phone = new IosPhone()) {
				SCG music = Loaded(phone);
				string song = Path.Combine(phone.Bus.Bus, "new.mp3");
				IosPhone.Song(song, "Fresh", "Dee");
				XCG item = (XCG)music.KL.JB(song, ZALRELIN.Device.MediaCategoryType.Music);
				Assert.True(item.WB(new LYJ(song), null, null).FE(20000));
				Assert.Equal("Fresh", item.GC);
				Assert.Equal("Dee", item.UK);
				Assert.True(File.Exists(item.NC));
				Assert.StartsWith(phone.Folder, item.NC);
				Assert.Contains("Title=Fresh", File.ReadAllText(Path.Combine(phone.Folder, "#16648")));
			}
		}

		[Fact]
		public void ATrackIsCopiedOutAndOneDeletedFromThePhone()
		{
			using (var phone = new IosPhone()) {
				SCG music = Loaded(phone);
				XCG one = music.KL.Cast<XCG>().First();
				string copy = Path.Combine(phone.Bus.Bus, "out", "one.mp3");
				Assert.True(one.EC(new TYJ(copy), null, null).FE(20000));
				Assert.Equal(File.ReadAllBytes(Path.Combine(phone.Folder, "Music", "one.mp3")), File.ReadAllBytes(copy));

				XCG two = music.KL.Cast<XCG>().ElementAt(1);
				music.KL.Remove(two);
				Assert.True(music.LB(null, null).FE(20000));
				Assert.False(File.Exists(Path.Combine(phone.Folder, "Music", "two.mp3")));
				Assert.DoesNotContain("Title=Two", File.ReadAllText(Path.Combine(phone.Folder, "#16648")));
			}
		}

		[Fact]
		public void AChangedTrackIsSavedToThePhonesDatabase()
		{
			using (var phone = new IosPhone()) {
				SCG music = Loaded(phone);
				XCG one = music.KL.Cast<XCG>().First();
				one.GC = "Won";
				one.XT();
				Assert.True(music.LB(null, null).FE(20000));
				Assert.Contains("Title=Won", File.ReadAllText(Path.Combine(phone.Folder, "#16648")));
				Assert.Equal(YVD.Unchanged, one.BU);
			}
		}

		[Fact]
		public void APlaylistMadeIsSavedWithItsTrack()
		{
			using (var phone = new IosPhone()) {
				SCG music = Loaded(phone);
				LNH playlists = ((FJH)music).SI;
				MNH made = playlists.JB("Mix");
				made.IT.JB(1L);
				Assert.True(((WJK)playlists).LB(null, null, null).FE(20000));
				string database = File.ReadAllText(Path.Combine(phone.Folder, "#16648"));
				Assert.Contains("Name=Mix\nMaster=0\nPodcast=0\nKind=0", database);
				Assert.Equal(YVD.Unchanged, ((XVD)made).BU);
			}
		}

		[Fact]
		public void TheOtherMediaLibraryLoadsTheTracksOfTheKindsItTakesAndCountsThem()
		{
			using (var phone = new IosPhone()) {
				Assert.True(phone.Connect());
				LBG media = phone.Device.Media;
				Assert.True(media.KB(null, null).FE(20000));
				Assert.Equal(RJK.Completed, media.SyncState);
				Assert.Equal(3, ((System.Collections.ICollection)media.OI).Count);
				Assert.True(media.UY(null).FE(20000));
				Assert.Equal(3, media.GN.Z);
				Assert.Equal(3000L, media.GN.I);
			}
		}

		[Fact]
		public void TheStorageIsReadFromThePhonesValues()
		{
			using (var phone = new IosPhone("#11681/#11835=64000\n#11681/#11794=16000\n#11681/#11722=48000\n#11681/#11757=8000\n")) {
				Assert.True(phone.Connect());
				BDG storage = phone.Device.YB;
				Assert.True(storage.KB(null, null).FE(20000));
				Assert.Equal(64000L, storage.VC.I);
				Assert.Equal(16000L, storage.VC.Z);
				Assert.Equal(48000L, storage.XO.I);
				Assert.Equal(8000L, storage.XO.Z);
				Assert.Equal(RJK.Completed, storage.SyncState);
			}
		}
	}
}
