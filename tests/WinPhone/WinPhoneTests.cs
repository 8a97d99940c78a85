using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using A;
using Tests.DeviceBases;
using Tests.Program;
using Xunit;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace Tests.WinPhone
{
	/// <summary>
	/// 002_A's WinPhone device as the program makes it: a phone folder of platform WinPhone on the
	/// bus, with contacts (one without a name), two calls, a message thread, two photos, a song, a
	/// playlist and an address-book backup file.
	/// </summary>
	[Collection(DeviceTests.Collection)]
	public class WinPhoneTests : IDisposable
	{
		private readonly TestPlugIn bus = new TestPlugIn();
		private readonly string folder;
		private readonly LMH device;

		public WinPhoneTests()
		{
			this.folder = Path.Combine(this.bus.Bus, "lumia");
			Directory.CreateDirectory(Path.Combine(this.folder, "Pictures"));
			Directory.CreateDirectory(Path.Combine(this.folder, "Music"));
			Directory.CreateDirectory(Path.Combine(this.folder, "Documents"));
			Write("contacts.xml", new ContactContent { Contacts = new[] {
				new ContactRecord { Id = 1, GivenName = "Ann", FamilyName = "Lee", PhoneNumbers = new[] { new ContactRecord.NormalPropertyRecord { Value = "+44 20 7946 0001" } } },
				new ContactRecord { Id = 2, FullName = "Bob Stone" },
				new ContactRecord { Id = 3, PhoneNumbers = new[] { new ContactRecord.NormalPropertyRecord { Value = "555 0100" } } },
			} });
			Write("calllog.xml", new CalllogContent { Calllog = new[] {
				new CalllogRecord { Id = 1, Number = "5550100", Duration = 90.5, CallType = RKH.IncomingCallType, Time = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc) },
				new CalllogRecord { Id = 2, Number = "5550101", CallType = RKH.MissedCallType },
			} });
			Write("messages.xml", new MessageContent { Threads = new[] {
				new MsgThreadRecord { Id = 7, Numbers = new[] { "5550100" }, Items = new[] {
					new MsgItemRecord { Id = 1, Content = "hi", Number = "5550100" },
					new MsgItemRecord { Id = 2, Content = "bye", Number = "5550100" },
				} },
			} });
			File.WriteAllText(Path.Combine(this.folder, "Pictures", "a.jpg"), "photo a");
			File.WriteAllText(Path.Combine(this.folder, "Pictures", "b.png"), "photo b");
			File.WriteAllText(Path.Combine(this.folder, "Music", "song.mp3"), "a song");
			File.WriteAllLines(Path.Combine(this.folder, "Music", "Favorites.wpl"), new[] { "song.mp3" });
			File.WriteAllText(Path.Combine(this.folder, "Documents", "card.vcf"), "BEGIN:VCARD");
			this.bus.Plug("lumia", "WinPhone", "WP-1");
			Assert.True(TestPlugIn.Until(() => PHE.I.Count == 1));
			this.device = PHE.I.GetDevices().Single();
		}

		private void Write<T>(string name, T content)
		{
			using (var file = File.Create(Path.Combine(this.folder, name)))
				new XmlSerializer(typeof(T)).Serialize(file, content);
		}

		private static void Load(object provider)
		{
			Assert.True(((QJK)provider).KB(null, null).FE());
		}

		public void Dispose()
		{
			this.bus.Dispose();
		}

		[Fact]
		public void APhoneFolderOfPlatformWinPhoneBecomesTheWinPhoneDeviceAndLeavesWhenUnplugged()
		{
			Assert.Equal("YAL", this.device.GetType().Name);
			Assert.Equal(UFE.WinPhone, this.device.NC.DR);
			Assert.Equal(new Version("2.0.0008"), this.device.NC.CR);
			Assert.True(this.device.AC.BD);
			this.bus.Unplug("lumia");
			Assert.True(TestPlugIn.Until(() => PHE.I.Count == 0));
		}

		[Fact]
		public void ContactsAreThePhonesAndTakeANewContactAndAChange()
		{
			Load(this.device.ZB);
			BLH contacts = this.device.ZB.PO;
			Assert.Equal(new[] { "Ann Lee", "Bob Stone", "" }, contacts.Cast<FLH>().Select(c => c.NF));
			Assert.Equal(1, contacts.XE("7946 0001").WC);

			FLH added = contacts.JB("Cy", null, "Moss");
			Assert.Equal(4, contacts.Count);
			Assert.Equal("Cy Moss", added.NF);

			FLH bob = contacts.UD(2);
			bob.RT();
			bob.BG.JB("mobile", "555 0199");
			bob.TT();
			Assert.Equal(YVD.Modified, bob.BU);
			Assert.Same(bob, contacts.XE("5550199"));
		}

		[Fact]
		public void TheCallHistoryIsThePhonesCalls()
		{
			Load(this.device.TB.LE);
			QKH[] calls = ((IEnumerable<QKH>)this.device.TB.LE).ToArray();
			Assert.Equal(new[] { "5550100", "5550101" }, calls.Select(c => c.SN));
			Assert.Equal(TimeSpan.FromSeconds(90.5), calls[0].RK);
			Assert.Equal(RKH.MissedCallType, calls[1].VQ);
		}

		[Fact]
		public void MessageThreadsAreThePhonesWithTheirMessages()
		{
			Load(this.device.NB.ET);
			OOH thread = this.device.NB.ET.UD(new[] { "555-0100" });
			Assert.Equal(2, this.device.NB.TM);
			Assert.Equal(new[] { "hi", "bye" }, thread.IT.Cast<QOH>().Select(m => m.UN));
			QOH sent = (QOH)thread.IT.JB(SOH.Sms, "5550100", "new");
			Assert.Equal(WOH.Unsent, sent.XN);
			Assert.Equal(3, ((ANH)sent).WC);
		}

		[Fact]
		public void MediaAndPlaylistsAreThePhonesAndCopyOutAndIn()
		{
			Load(this.device.PB);
			XNH[] items = this.device.PB.KL.Cast<XNH>().ToArray();
			Assert.Equal(new[] { "song.mp3", "a.jpg", "b.png" }, items.Select(i => ((XIH)i).JC));
			MNH playlist = ((FJH)this.device.PB).SI.Cast<MNH>().Single();
			Assert.Equal("song.mp3", playlist.IT.Cast<NNH>().Single().OJ);

			var target = new Target();
			Assert.True(((XIH)items[0]).EC(target, null, null).FE());
			Assert.Equal("a song", System.Text.Encoding.UTF8.GetString(target.Bytes));

			var source = new Source(100);
			XNH copied = this.device.PB.KL.JB("/home/user/tune.mp3", ZALRELIN.Device.MediaCategoryType.Music);
			Assert.True(((YIH)copied).WB(source, null, null).FE());
			Assert.Equal(source.Bytes, File.ReadAllBytes(Path.Combine(this.folder, "Music", "tune.mp3")));
		}

		[Fact]
		public void BackupFilesAreFiledByFolderAndCopyOutAndIn()
		{
			Load(this.device.OB);
			DOH documents = this.device.OB.PS.UD("\\Phone\\Documents");
			BOH card = documents.IT.Cast<BOH>().Single();
			var target = new Target();
			Assert.True(((XIH)card).EC(target, null, null).FE());
			Assert.Equal("BEGIN:VCARD", System.Text.Encoding.UTF8.GetString(target.Bytes));
			Assert.Equal(QJH.Inbox, ((NJH)this.device.OB.PS[0]).Category);

			var source = new Source(10);
			BOH created = documents.IT.JB("new.vcf", ZALRELIN.Device.MediaType.Other, DateTime.Now, DateTime.Now);
			Assert.True(((YIH)created).WB(source, null, null).FE());
			Assert.Equal(source.Bytes, File.ReadAllBytes(Path.Combine(this.folder, "Documents", "new.vcf")));
		}

		[Fact]
		public void AppBackupFilesStopAtTheirHiddenExtensions()
		{
			Load(this.device.QB);
			// The app files' extensions are hidden strings: the markers match no file.
			Assert.Single(this.device.QB.PS.Cast<SNH>());
			Assert.Equal(0, this.device.QB.PK);
		}

		[Fact]
		public void LocalFilesAreWrittenAndReadThroughTheFileService()
		{
			string path = this.device.MC.UB.I(this.folder, Path.DirectorySeparatorChar + "local.txt");
			using (var writer = new StreamWriter(this.device.MC.DB(path, PUK.Write, FileOptions.None)))
				writer.Write("text");
			using (var reader = new StreamReader(this.device.MC.DB(path, PUK.Read, FileOptions.None)))
				Assert.Equal("text", reader.ReadToEnd());
		}
	}
}
