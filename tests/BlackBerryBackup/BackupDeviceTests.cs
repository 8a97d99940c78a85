using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using A;
using PhoneTransfer;
using Tests.DeviceBases;
using Tests.Program;
using WUL.BlackBerryBackup;
using Xunit;

namespace Tests.BlackBerryBackup
{
	/// <summary>
	/// A BlackBerry 10 backup in a phone folder becomes a device through 012_A's entry: its address
	/// book, message store, media folders and app list read back what the backup holds; a damaged
	/// backup loads nothing; 008_A's message store and contact manager run over it too.
	/// </summary>
	[Collection(DeviceTests.Collection)]
	public class BackupDeviceTests
	{
		internal static void PlugBackup(TestPlugIn plugIn, string folder, string serial, Dictionary<string, byte[]> entries, int cut = 0)
		{
			string phone = Path.Combine(plugIn.Bus, folder);
			Directory.CreateDirectory(phone);
			string file = Path.Combine(phone, JWB.BackupFile);
			Backups.Write(file, entries);
			if (cut > 0) {
				using (var stream = File.OpenWrite(file))
					stream.SetLength(cut);
			}
			plugIn.Plug(folder, "BackedUp", serial);
		}

		[Fact]
		public void ABackupInAPhoneFolderIsThePhonesBackupAndReadsBackWhatWasPutIn()
		{
			using (var plugIn = new TestPlugIn(UFE.iOS)) {
				PlugBackup(plugIn, "backup", "S1", Backups.Sample());
				plugIn.Plug("phone", "iOS", "S1");
				Assert.True(TestPlugIn.Until(() => PHE.I.Count == 2));
				LMH device = FMB.I(PHE.I.GetDevices().Single(d => d.NC.DR == UFE.iOS));
				Assert.IsType<BackupMobileDevice>(device);
				Assert.Equal(YYD.Backup, device.AC.GD);
				Assert.True(device.AC.BD);
				Assert.Equal("backup", device.NC.DisplayName);
				Assert.Equal("Maker", device.NC.Manufacturer);

				// The address book: contacts, their fields, groups and accounts.
				Assert.True(((QJK)device.ZB).KB(null, null).FE());
				Assert.Equal(RJK.Completed, ((QJK)device.ZB).SyncState);
				Assert.Equal(new[] { "Ann Lee", "Bob", "Cid" }, device.ZB.PO.Cast<FLH>().Select(contact => contact.NF));
				FLH ann = device.ZB.PO.UD(1);
				Assert.Equal(new[] { "+1 555 010 0001", "555-010-0002" }, ann.BG.Cast<XLH>().Select(phone => phone.SG));
				Assert.Equal("Ann", ann.KF);
				Assert.Equal("1 Main St", ann.DG.Cast<AMH>().Single().ZG);
				Assert.Equal("Friends", ann.ZF.Cast<WLH>().Single().GE);
				Assert.Same(ann, device.ZB.PO.XE("(555) 010-0002"));
				Assert.Equal("cid@example.org", device.ZB.PO.UD(3).AG[0].SG);
				Assert.Equal("bb", device.ZB.ZF.UD("friends").IF);
				Assert.Equal("bb", device.ZB.WQ[0].GE);
				Assert.Equal("ann@example.org", device.ZB.WQ[0].MH);

				// The message store: threads, messages, and an attachment copied out.
				Assert.True(((QJK)device.NB.ET).KB(null, null).FE());
				Assert.Equal(3, device.NB.TM);
				Assert.Equal(2, ((ICollection<OOH>)device.NB.ET).Count);
				ROH seeThis = device.NB.ET.UD(1).IT.UD(2);
				Assert.Equal("See this", ((QOH)seeThis).UN);
				XIH picture = seeThis.GT.Cast<XIH>().Single();
				Assert.Equal("pic.jpg", picture.JC);
				var copy = new Target();
				Assert.True(picture.EC(copy, null, null).FE());
				Assert.Equal(Backups.Picture, copy.Bytes);
				Assert.Equal("Hello Bob", ((QOH)device.NB.ET.UD(new[] { "555 010 0003" }).IT[0]).UN);
				Assert.Equal(3, ((ICollection<ROH>)device.NB.FT).Count);

				// The media folders: the camera's two photos.
				DOH camera = device.OB.PS.UD("camera");
				Assert.Same(camera, device.OB.PS.JT);
				Assert.Equal(QJH.Photos, ((NJH)camera).Category);
				Assert.Equal(new[] { "IMG_0001", "IMG_0002" }, camera.IT.Cast<WIH>().Select(photo => photo.GC));
				Assert.Equal(new long[] { 2, 3 }, camera.IT.Cast<WIH>().Select(photo => photo.SC));
				Assert.Equal(ZALRELIN.Device.MediaCategoryType.Photos, ((YIH)camera.IT[0]).TK);

				// The app list: the applications and their update methods.
				Assert.True(((QJK)device.SB).KB(null, null).FE());
				Assert.Equal(new[] { "maps", "mail" }, device.SB.RD.Cast<EKH>().Select(app => app.GC));
				Assert.Equal("Mail", ((EKH)device.SB.RD.UD(2)).IF);
				Assert.Equal("maps", ((HKH)device.SB.QD.Single()).KQ);
			}
		}

		[Fact]
		public void ADamagedBackupLoadsNothingAndAFolderWithoutOneIsNoDevice()
		{
			using (var plugIn = new TestPlugIn()) {
				PlugBackup(plugIn, "damaged", "S2", Backups.Sample(), 3000);
				plugIn.Plug("empty", "BackedUp", "S3");
				Assert.True(TestPlugIn.Until(() => IHE.I.Count() == 2 && PHE.I.Count == 1));
				var device = (BackupMobileDevice)PHE.I.GetDevices().Single();
				Assert.False(device.IsValid);
				LMH phone = device;
				Assert.False(((QJK)phone.ZB).KB(null, null).FE());
				Assert.Equal(0, phone.ZB.PO.Count);
				Assert.False(((QJK)phone.NB.ET).KB(null, null).FE());
				Assert.False(((QJK)phone.SB).KB(null, null).FE());
				Assert.Empty(phone.OB.PS.Cast<DOH>());
			}
		}

		[Fact]
		public void TheBackupsMessageStoreAndContactManagerOf008RunOverItToo()
		{
			using (var plugIn = new TestPlugIn()) {
				var entries = Backups.Sample();
				entries["labels.xml"] = Backups.Xml(new ZALRELIN.Device.BlackBerry.Serialization.LabelContent { Labels = new[] {
					new ZALRELIN.Device.BlackBerry.Serialization.ContactPropertyLabelRecord { Id = 7, Name = "home", LabelName = "Home", LabelType = ALH.Phone, Kind = ZKH.Custom } } });
				PlugBackup(plugIn, "backup", "S4", entries);
				Assert.True(TestPlugIn.Until(() => PHE.I.Count == 1));
				var device = (KHC)PHE.I.GetDevices().Single();

				var store = new IIC(device);
				Assert.True(((QJK)store.ET).KB(null, null).FE());
				Assert.Equal(3, store.TM);
				Assert.Equal("Hello Bob", ((QOH)store.ET.UD(new[] { "+1 555 010 0003" }).IT[0]).UN);

				var book = new NIC(device);
				Assert.True(book.KB(null, null).FE());
				Assert.Equal(RJK.Completed, book.SyncState);
				Assert.Equal(3, book.PO.Count);
				Assert.Equal("Bob", book.PO.XE("5550100003").NF);
				Assert.Equal("ann@example.org", book.WQ[0].MH);
				Assert.Equal(7, book.XQ.UD("HOME", ALH.Phone).WC);
				Assert.Equal(7, book.XQ.UD("7", ALH.Phone).WC);
				Assert.Null(book.XQ.UD("home", ALH.Email));
			}
		}
	}
}
