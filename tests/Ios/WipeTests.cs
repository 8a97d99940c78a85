using System.IO;
using A;
using Tests.Program;
using Xunit;
using ZALRELIN.Device;

namespace Tests.Ios
{
	/// <summary>003_A's wipe service on the iOS phone, made as the erase (YSI) makes it for an iOS phone.</summary>
	[Collection(DeviceTests.Collection)]
	public class WipeTests
	{
		[Fact]
		public void TheAccountsStepEmptiesTheMusicLibraryAndTheStorageStepTheMedia()
		{
			using (var phone = new IosPhone()) {
				Assert.True(phone.Connect());
				var wipe = new YBJ(phone.Device);
				Assert.True(wipe.BB.I(WipeLevel.High, WipeCategory.WipeData, null, null, null).FE());
				// The accounts step empties the music library, then finds no second store on an iOS phone.
				wipe.BB.I(WipeLevel.High, WipeCategory.Account, null, null, null).FE();
				Assert.DoesNotContain("[track]", File.ReadAllText(Path.Combine(phone.Folder, "#16648")));
				Assert.False(File.Exists(Path.Combine(phone.Folder, "Music", "one.mp3")));
			}
		}
	}
}
