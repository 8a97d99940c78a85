using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using A;
using WUL.BlackBerryBackup;
using ZALRELIN.Device.BlackBerry.Serialization;
using Xunit;

namespace Tests.BlackBerryBackup
{
	/// <summary>
	/// What a backup device rests on: its other managers (call log, app files, packages, storage),
	/// the label catalogue, a contact's record, and how numbers and threads match.
	/// </summary>
	public class RuleTests
	{
		private static void WithDevice(Dictionary<string, byte[]> entries, Action<BackupMobileDevice> test)
		{
			string folder = Path.Combine(Path.GetTempPath(), "pt-bb-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try {
				string file = Path.Combine(folder, JWB.BackupFile);
				Backups.Write(file, entries);
				test(new BackupMobileDevice(new JWB(file, new DGE(folder, "Bold", "S9", "Maker", "Model", UFE.BackedUp))));
			} finally {
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void TheCallLogAppFilesPackagesAndStorageAreTheBackups()
		{
			var entries = new Dictionary<string, byte[]> {
				{ "calllog.xml", Backups.Xml(new CalllogContent { Calllog = new[] { new CalllogRecord { Number = "5550100001", Duration = 90, CallType = RKH.OutgoingCallType } } }) },
				{ "files/maps/cache.db", new byte[10] },
				{ "files/maps/tiles/a.png", new byte[20] },
				{ "files/mail/inbox", new byte[5] },
				{ "packages/maps.bar", new byte[7] },
				{ "media/music/song.mp3", new byte[4] },
				{ "media/music/cover.jpg", new byte[3] },
			};
			WithDevice(entries, device => {
				LMH phone = device;
				QKH call = ((IEnumerable<QKH>)phone.TB.LE).Single();
				Assert.Equal(TimeSpan.FromSeconds(90), call.RK);
				Assert.Equal(RKH.OutgoingCallType, call.VQ);

				// The app files: one collection per app, its files keep their folders.
				Assert.Equal(3, phone.QB.PK);
				Assert.Equal(new[] { "maps", "mail" }, phone.QB.PS.Cast<SNH>().Select(app => ((NJH)app).Title));
				var maps = (LCC)phone.QB.PS.UD("MAPS");
				Assert.Equal(new[] { "cache.db", "a.png" }, maps.IT.Cast<XIH>().Select(file => file.JC));
				Assert.Same(((FAC)phone.PB).UD("maps"), ((OCC)maps.IT[0]).GZ);
				Assert.Equal(JJH.FolderPath, ((IJH)phone.QB).IB & JJH.FolderPath);
				Assert.Equal(7, ((WIH)phone.PB.KL.Cast<XNH>().Single()).SC);

				// A folder of pictures and other files is a Media folder, and the main one.
				DOH music = phone.OB.PS.UD("music");
				Assert.Equal(QJH.Media, ((NJH)music).Category);
				Assert.Null(phone.OB.PS.JT);
				Assert.Equal(ZALRELIN.Device.MediaType.Audio, ((WIH)music.IT[0]).AD);
				Assert.Equal(ZALRELIN.Device.MediaType.Picture, ((WIH)music.IT[1]).AD);
				Assert.Equal(ZALRELIN.Device.MediaCategoryType.Picture, ((YIH)music.IT[1]).TK);

				Assert.Equal(10 + 20 + 5 + 7 + 4 + 3, phone.YB.XO.I);
				Assert.Equal(0, phone.YB.XO.Z);
				Assert.True(File.Exists(Path.Combine(phone.YB.XO.CB, "files", "maps", "tiles", "a.png")));
			});
		}

		[Fact]
		public void LabelsAreFoundByNumberOrKeyAndAnUnknownKeyBecomesACustomLabelOnce()
		{
			var labels = new EYB();
			// Phone number 2 is listed twice, under two keys; by number the first is found.
			Assert.Equal("#6073", labels.UD(2, ALH.Phone).SH);
			Assert.Equal("#6073", labels.UD("2", ALH.Phone).SH);
			Assert.Equal(2, labels.UD("#6107", ALH.Phone).WC);
			Assert.Null(labels.UD(9, ALH.InstantMessenger));
			// A key is matched in any category asked and of either kind.
			Assert.Equal(ALH.Email, labels.UD("#6073", ALH.Email | ALH.Url).TH);
			Assert.Equal(string.Empty, labels.GZ(99, ALH.Phone));
			Assert.Equal("#6116", labels.GZ(3, ALH.Phone));

			// A category's labels, in their order.
			Assert.Equal(new[] { "#6116", "#6252" }, labels.QH(ALH.Organization).Select(label => label.GE));

			// An unknown key is added once, as a custom label of every category.
			int count = labels.Count;
			YKH custom = labels.GZ("Boat", ALH.Phone);
			Assert.Equal(ZKH.Custom, custom.NH);
			Assert.Same(custom, labels.GZ("boat", ALH.Email));
			Assert.Equal(count + 1, labels.Count);
			Assert.Null(labels.GZ("12", ALH.Phone));
		}

		[Fact]
		public void AContactMadeInTheAddressBookKeepsItsFieldsInItsRecord()
		{
			WithDevice(Backups.Sample(), device => {
				var book = (AYB)((LMH)device).ZB;
				FLH contact = book.PO.JB("Ann", "Dee", "Poe");
				Assert.Equal(YVD.Added, contact.BU);
				contact.BG.JB("2", "5550100009");
				contact.DG.JB("1").ZG = "2 High St";
				contact.ZF.JB(10);
				var record = ((XYB)contact).AQ;
				Assert.Equal(new[] { "Ann", "Dee", "Poe" }, new[] { record.GivenName, record.MiddleName, record.FamilyName });
				Assert.Equal("5550100009", record.PhoneNumbers.Single().Value);
				Assert.Equal("2 High St", record.Addresses.Single().Street);
				Assert.True(contact.ZF.Contains(10));
				Assert.Same(contact, book.PO.XE("555 010 0009"));

				// An edit of a loaded contact's field marks it changed.
				Assert.True(((QJK)book).KB(null, null).FE());
				FLH ann = book.PO.UD(1);
				Assert.Equal(YVD.Unchanged, ann.BU);
				XLH phone = ann.BG[0];
				phone.RT();
				phone.TG = 1;
				phone.TT();
				Assert.Equal(YVD.Modified, ann.BU);
				Assert.Equal("Friends", ann.ZF.Cast<WLH>().Single().GE);
			});
		}

		[Fact]
		public void NumbersMatchOnTheirDigitsAndThreadsOnTheirNumbers()
		{
			Assert.True(AUK.CB("+1 (555) 010-0001", "15550100001", true));
			// Loosely, a number of seven digits or more matches one that ends in it.
			Assert.True(AUK.CB("+1 555 010 0001", "0100001", false));
			Assert.False(AUK.CB("+1 555 010 0001", "0100001", true));
			Assert.False(AUK.CB("5550100001", "00001", false));
			Assert.False(AUK.CB("", "", false));
			Assert.False(AUK.CB(null, "5550100001", false));

			Assert.True(SUK.I(new[] { "5550100001", "5550100002" }, new[] { "555-010-0002", "+1 555 010 0001" }));
			Assert.False(SUK.I(new[] { "5550100001" }, new[] { "5550100001", "5550100002" }));
			Assert.False(SUK.I(new[] { "5550100001" }, null));
		}
	}
}
