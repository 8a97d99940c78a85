using System;
using System.IO;
using System.Linq;
using System.Reflection;
using A;
using iTunesBackupDevice;
using Tests.Program;
using Xunit;

namespace Tests.AddressBook
{
	/// <summary>
	/// 007's address book load: a backup folder on the bus becomes a device through the device
	/// manager, whose load opens the backup's databases and stops at the first hidden query.
	/// </summary>
	[Collection(DeviceTests.Collection)]
	public class AddressBookLoadTests
	{
		/// <summary>A backup folder on the bus holding these databases (empty SQLite files).</summary>
		private static void Backup(TestPlugIn plugIn, string folder, string serial, params string[] files)
		{
			Directory.CreateDirectory(Path.Combine(plugIn.Bus, folder));
			foreach (string file in files)
				File.WriteAllBytes(Path.Combine(plugIn.Bus, folder, file), new byte[0]);
			plugIn.Plug(folder, "BackedUp", serial);
		}

		/// <summary>Waits for the device's first load, then reloads it and gives how that ended.</summary>
		private static CKK Reload(BackupDevice device)
		{
			device.Loading.FE();
			CKK end = null;
			Assert.False(device.AC.ZB(GZD.DeviceConnector, (sender, e) => end = e, null).FE());
			return end;
		}

		[Fact]
		public void ABackupOnTheBusBecomesADeviceWhoseLoadOpensItsDatabasesAndStopsAtTheFirstHiddenQuery()
		{
			using (var plugIn = new TestPlugIn()) {
				Backup(plugIn, "backup", "S1", "AddressBook.sqlitedb", "AddressBookImages.sqlitedb", "Accounts3.sqlite");
				Assert.True(TestPlugIn.Until(() => PHE.I.Count == 1));
				var device = (BackupDevice)PHE.I.GetDevices().Single();
				Assert.Equal(UFE.BackedUp, device.NC.DR);
				Assert.Equal("S1", device.NC.SerialNumber);
				Assert.Equal(new Version(1, 0), device.DB.DeviceInfo.DBInfo.Version);

				CKK end = Reload(device);
				// The databases opened; SQLite refuses the accounts query, a marker, and the load
				// ends before any list is loaded.
				Assert.Equal(AKK.Error, end.IB);
				Assert.Contains("#5639", end.Status);
				Assert.Equal(RJK.None, device.DB.Accounts.Status);
				Assert.Equal(RJK.None, device.DB.Contacts.Status);
			}
		}

		[Fact]
		public void ABackupWithoutItsAddressBookIsRefusedByTheLoadAndAFolderWithNoneOfItsDatabasesIsNoDevice()
		{
			using (var plugIn = new TestPlugIn()) {
				Backup(plugIn, "images", "S1", "AddressBookImages.sqlitedb", "Accounts3.sqlite");
				Backup(plugIn, "other", "S2");
				Assert.True(TestPlugIn.Until(() => IHE.I.Count() == 2));
				Assert.True(TestPlugIn.Until(() => PHE.I.Count == 1));
				var device = (BackupDevice)PHE.I.GetDevices().Single();
				Assert.Equal("S1", device.NC.SerialNumber);

				CKK end = Reload(device);
				Assert.Equal(AKK.Error, end.IB);
				Assert.Equal("No database", end.Status);
			}
		}
	}

	/// <summary>
	/// The rules the address book's readers rest on that run without SQL: the account types by the
	/// phone's system version, the labels, the unique account names. The texts they look for are
	/// hidden strings, so the cases are built of their markers.
	/// </summary>
	public class AddressBookRuleTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "pt-book-" + Guid.NewGuid().ToString("N"));
		private IOSDeviceDB deviceDB;
		private IDisposable database;

		public void Dispose()
		{
			if (this.database != null)
				this.database.Dispose();
			Directory.Delete(this.folder, true);
		}

		/// <summary>The loader's database over a backup of a phone of this system version.</summary>
		private object Open(Version version)
		{
			Directory.CreateDirectory(this.folder);
			foreach (string file in new[] { "AddressBook.sqlitedb", "AddressBookImages.sqlitedb", "Accounts3.sqlite" })
				File.WriteAllBytes(Path.Combine(this.folder, file), new byte[0]);
			this.deviceDB = new IOSDeviceDB(new BackupDeviceInfo(new DGE(this.folder, "B", "S", "M", "X", UFE.BackedUp), version));
			Type type = typeof(AddressBookSyncProcess).GetNestedType("AddressBookIOSDatabase", BindingFlags.NonPublic);
			this.database = (IDisposable)Activator.CreateInstance(type, new object[] { new AddressBookSyncProcess(this.deviceDB), this.deviceDB });
			return this.database;
		}

		private static object Call(object database, string method, params object[] arguments)
		{
			try {
				return database.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(database, arguments);
			} catch (TargetInvocationException e) {
				throw e.InnerException;
			}
		}

		private static string AccountType(object database, string typeText, out string label)
		{
			object[] arguments = { typeText, null };
			string category = Call(database, "ParseAccountType", arguments).ToString();
			label = (string)arguments[1];
			return category;
		}

		[Fact]
		public void AccountTypesAreParsedByTheSystemVersionOfTheBackedUpPhone()
		{
			string label;
			object database = Open(new Version(6, 1));
			Assert.Equal("Z", AccountType(database, "a#2897", out label));
			// The host starts three characters after the marker and ends at the last terminator.
			Assert.Equal("CB", AccountType(database, "#2927#2924x#2944#2968#2951", out label));
			Assert.Equal("x#2954#2968#2951", label);
			Assert.Equal("EB", AccountType(database, "#2927#2924x#2957#2979#2951", out label));
			Assert.Equal("FB", AccountType(database, "#2927#2924x#2944other#2951", out label));
			Assert.Equal("FB", AccountType(database, "#2924x#2944#2968#2951", out label));
			this.database.Dispose();

			database = Open(new Version(5, 0));
			Assert.Equal("DB", AccountType(database, "#2986me#2957#3084#2954rest#2924", out label));
			Assert.Equal("me#2954#3084", label);
			// A dot-separated part that names the category wins over the host.
			Assert.Equal("Z", AccountType(database, "#3001me#2944#3084#2954a.#3018.b#2924", out label));
			Assert.Equal("FB", AccountType(database, "plain", out label));
			Assert.Equal(string.Empty, label);
			// A prefix with no host marker stops the read of all accounts.
			Assert.Throws<ArgumentException>(() => AccountType(database, "#2986me#2954rest#2924", out label));
			this.database.Dispose();

			database = Open(new Version(4, 2));
			Assert.Equal("FB", AccountType(database, "#2927#2924x#2944#2968#2951", out label));
		}

		[Fact]
		public void ABuiltInLabelIsKeptAsItsNumberAndAnyOtherLabelIsRegisteredOnce()
		{
			object database = Open(new Version(6, 0));
			Assert.Equal("2", Call(database, "ParseLabel", "#3095home#3104"));
			Assert.Equal("0", Call(database, "ParseLabel", "#3095#1704#3104"));
			Assert.Equal("Gym", Call(database, "ParseLabel", "#3095Gym#3104"));
			Assert.Equal("Gym", Call(database, "ParseLabel", "Gym"));
			// An empty label is the default label's text.
			Assert.Equal("#1704", Call(database, "ParseLabel", string.Empty));
			Assert.Equal(new[] { "Gym", "#1704" }, this.deviceDB.Labels);
		}

		[Fact]
		public void AnAccountNameTakenAlreadyGetsTheFirstFreeNumber()
		{
			object database = Open(new Version(6, 0));
			Assert.Equal("Mail", Call(database, "MakeUniqueAccountName", "Mail"));
			Assert.Equal("Mail#40051", Call(database, "MakeUniqueAccountName", "Mail"));
			Assert.Equal("Mail#40052", Call(database, "MakeUniqueAccountName", "Mail"));
		}
	}
}
