using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using A;
using MonoMac.Foundation;
using Tests.Program;
using Xunit;
using ZALRELIN.Device;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace Tests.Android
{
	/// <summary>
	/// An Android phone folder as the program makes it a device, through QSI in the Android mode
	/// (started as OrderToBackup starts it): the slot and its prompt, the package flow (JRI), and the
	/// erase (YSI made as QSI makes it for a registered program).
	/// </summary>
	[Collection(DeviceTests.Collection)]
	public class AndroidTests
	{
		[Fact]
		public void ThePhoneIsADeviceInTheDestinationSlotOnceItsUsbDebuggingIsOnWithItsContacts()
		{
			using (var phone = new AndroidPhone("usbdebugging=off\n")) {
				LMH device = phone.Device;
				Assert.IsType<global::Android.AndroidPhone>(device);
				Assert.DoesNotContain("no plug-in", phone.Output);
				Assert.True(phone.Shows("sheet\tUSBDebugTipWindow"));
				Assert.False(device.AC.BD);

				phone.Set("usbdebugging=on\n");
				Assert.True(phone.Shows("closed\tUSBDebugTipWindow"));
				Assert.True(phone.Shows("view\tpanelState\t" + XQK.Destination + "\tReady"));
				Assert.True(device.AC.BD);
				Assert.True(((QJK)device.ZB).KB(null, null).FE());
				Assert.Equal(3, device.ZB.PO.Count);
				Assert.True(((QJK)device.NB.ET).KB(null, null).FE());
				Assert.Equal(1, device.NB.TM);
			}
		}

		[Fact]
		public void APackageInstalledThroughThePackageManagerLandsOnThePhoneAndAMissingOneFails()
		{
			using (var phone = new AndroidPhone(string.Empty)) {
				Assert.True(TestPlugIn.Until(() => phone.Device.AC.BD));
				Assert.Equal(new[] { "chat", "maps" }, NSArray.FromArray<NSString>(phone.View.Delegate.OC()).Select(name => (string)name).OrderBy(name => name));

				string package = Path.Combine(phone.Bus.Bus, "game.apk");
				File.WriteAllBytes(package, new byte[200000]);
				phone.View.InstallPackage(package, "Game", string.Empty);
				Assert.True(phone.Shows("view\tpackageResult\tTrue"));
				Assert.Contains("view\tpackageProgress\t100\t100", phone.Output);
				Assert.True(File.Exists(phone.PathOf("data/app/game.apk")));
				Assert.Contains("game", phone.Output.Substring(phone.Output.IndexOf("view\tuserApps")));

				phone.View.InstallPackage(Path.Combine(phone.Bus.Bus, "none.apk"), "None", string.Empty);
				Assert.True(phone.Shows("view\tpackageResult\tFalse"));
				Assert.False(File.Exists(phone.PathOf("data/app/none.apk")));
			}
		}

		[Fact]
		public void TheHelperAppIsSentTheAppDataAndTheFilesAndAPackageOnlyWhenItsCheckSumHolds()
		{
			using (var phone = new AndroidPhone(string.Empty)) {
				Assert.True(TestPlugIn.Until(() => phone.Device.AC.BD));
				string notes = Path.Combine(phone.Bus.Bus, "notes.txt");
				File.WriteAllText(notes, "notes");
				phone.View.LoadAppData("version=2");
				phone.View.AddPackageFiles(notes);
				phone.View.SendCC(null);
				Assert.True(phone.Shows("view\tpackageResult\tTrue"));
				Assert.Equal("notes", File.ReadAllText(phone.PathOf("data/local/tmp/notes.txt")));
				Assert.Equal("version=2", File.ReadAllText(phone.PathOf("data/local/tmp/appData")).Trim());

				string package = Path.Combine(phone.Bus.Bus, "helper.apk");
				File.WriteAllBytes(package, new byte[] { 1 });
				phone.View.PackageFile(new NSString(package), new NSString("00"));
				phone.View.SendHC(null);
				Assert.True(phone.Shows("view\tpackageResult\tFalse"));
				Assert.False(File.Exists(phone.PathOf("data/app/helper.apk")));
			}
		}

		[Fact]
		public void TheFullCopyCarriesContactsMessageThreadsPhotosAndSongsToTheAndroidPhoneAndBackToAWinPhone()
		{
			using (var phone = new AndroidPhone(string.Empty)) {
				LMH android = phone.Device;
				string lumia = Path.Combine(phone.Bus.Bus, "lumia");
				Directory.CreateDirectory(Path.Combine(lumia, "Music"));
				File.WriteAllText(Path.Combine(lumia, "Music", "tune.mp3"), "tune");
				File.WriteAllText(Path.Combine(lumia, "Music", "c.png"), "photo");
				JobTests.Write(lumia, "contacts.xml", new ContactContent { Contacts = new[] { new ContactRecord { Id = 1, GivenName = "Dee", FamilyName = "Poe" } } });
				JobTests.Write(lumia, "messages.xml", new MessageContent { Threads = new[] { new MsgThreadRecord { Id = 1, Numbers = new[] { "5550100002" },
					Items = new[] { new MsgItemRecord { Id = 1, Number = "5550100002", Content = "Yo", Time = new DateTime(2024, 5, 2) } } } } });
				phone.Bus.Plug("lumia", "WinPhone", "L1");
				// The phone-to-phone mode: the Android phone stays the destination, the WinPhone is the source.
				Assert.True(TestPlugIn.Until(() => PHE.I.Count == 2));
				phone.View.SwitchMode(JRK.IOS, KRK.MacX86);
				Assert.True(phone.Shows("view\tpanelState\t" + XQK.Source + "\tReady"), phone.Output);
				LMH winPhone = PHE.I.GetDevices().Single(d => d != android);
				Assert.True(TestPlugIn.Until(() => android.AC.BD));

				// As QSI's copy button makes it for a registered program, from the source slot to the destination's.
				Copy(phone, android, winPhone, new WQI { I = true, AB = true, EB = true });
				Assert.Equal(new[] { "Ann", "Bob", "Cid", "Dee" }, JobTests.Read<ContactContent>(phone.PathOf("contacts.xml")).Contacts.Select(c => c.GivenName));
				Assert.Equal(new[] { "Hi", "Yo" }, JobTests.Read<MessageContent>(phone.PathOf("messages.xml")).Threads.Select(t => t.Items.Single().Content));
				Assert.Equal("tune", File.ReadAllText(phone.PathOf("Music/tune.mp3")));
				Assert.Equal("photo", File.ReadAllText(phone.PathOf("DCIM/c.png")));

				// Flipped, the Android phone is the source.
				phone.View.FlipDevices(null);
				Assert.True(TestPlugIn.Until(() => phone.View.Delegate.HB(XQK.Source) == FRK.Android));
				Copy(phone, winPhone, android, new WQI { AB = true, EB = true });
				Assert.Equal(3, winPhone.NB.TM);
				foreach (string name in new[] { "a*.jpg", "b*.jpg", "song*.mp3" })
					Assert.Single(Directory.GetFiles(Path.Combine(lumia, "Music"), name));
			}
		}

		private static void Copy(AndroidPhone phone, LMH to, LMH from, WQI selection)
		{
			// Once the source slot's contents are shown: its data sets loaded (JSI.FB).
			Assert.True(TestPlugIn.Until(() => new object[] { from.ZB, from.NB.ET, from.PB }.All(set => ((QJK)set).SyncState == RJK.Completed)));
			int shown = Regex.Matches(phone.Output, "^view\ttransferState\t2", RegexOptions.Multiline).Count;
			var transfer = new JTI(to, from, selection, int.MaxValue, phone.View);
			int result = -1;
			var run = new Thread(() => result = transfer.pb());
			run.Start();
			Assert.True(TestPlugIn.Until(() => Regex.Matches(phone.Output, "^view\ttransferState\t2", RegexOptions.Multiline).Count > shown), phone.Output);
			phone.View.TransferWindow.Close();
			Assert.True(run.Join(10000));
			Assert.Equal(1, result);
		}

		[Theory]
		[InlineData("screenlocked")]
		[InlineData("hy")]
		public void TheEraseWaitsWhileTheScreenIsLockedThenRunsItsStagesAndThePhonesDataIsGone(string lockFlag)
		{
			using (var phone = new AndroidPhone(lockFlag + "=yes\n")) {
				LMH device = phone.Device;
				Assert.True(TestPlugIn.Until(() => device.AC.BD));
				var erase = new YSI();
				erase.I(device, phone.View, WipeLevel.All);
				erase.CB();
				var start = new Thread(() => erase.Z(null, EventArgs.Empty));
				start.Start();
				Assert.True(phone.Shows("alert\tDeviceLocked"));
				Assert.DoesNotContain("view\twipe\tprogress", phone.Output);
				Assert.True(File.Exists(phone.PathOf("contacts.xml")));

				phone.Set(lockFlag + "=no\n");
				Assert.True(phone.Shows("view\twipe\tdone"));
				foreach (int stage in new[] { 1, 2, 3 })
					Assert.Contains("view\twipeStage\t" + stage + "\tCompleted\t100", phone.Output);
				foreach (string file in new[] { "contacts.xml", "messages.xml", "data/app/maps.apk", "DCIM/a.jpg", "Music/song.mp3" })
					Assert.False(File.Exists(phone.PathOf(file)), file);
				Assert.True(File.Exists(phone.PathOf("system/app/phone.apk")));
				Assert.True(File.Exists(phone.PathOf("device.ini")));
			}
		}
	}
}
