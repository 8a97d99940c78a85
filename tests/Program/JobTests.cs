using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Serialization;
using A;
using MonoMac.AppKit;
using MonoMac.Foundation;
using Tests.Ios;
using Xunit;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace Tests.Program
{
	/// <summary>
	/// The main window's jobs over the plug-ins' phones (phone folders the device manager makes
	/// devices of), with QSI started as FVI starts it (FB, then OrderToBackup). The program is not
	/// registered: the copy button copies the trial's contacts; the full copy and the erase are made
	/// as QSI makes them for a registered program. What the window shows is read from the output.
	/// </summary>
	[Collection(DeviceTests.Collection)]
	public class JobTests : IDisposable
	{
		private readonly string config = Path.Combine(Path.GetTempPath(), "pt-jobs-" + Guid.NewGuid().ToString("N"), "PhoneTransfer.ini");
		private readonly TextWriter console = Console.Out;
		private readonly StringWriter output = new StringWriter();
		private readonly TextWriter synced;
		private readonly TestPlugIn bus = new TestPlugIn();
		private readonly UQK view = new UQK();
		private QSI slots;

		public JobTests()
		{
			VUI.I = new VUI(this.config);
			this.synced = TextWriter.Synchronized(this.output);
			Console.SetOut(this.synced);
		}

		public void Dispose()
		{
			// A copy still in its sheet (a test that failed) ends with its window.
			this.view.TransferWindow.Close();
			this.bus.Dispose();
			Console.SetOut(this.console);
			if (Directory.Exists(Path.GetDirectoryName(this.config)))
				Directory.Delete(Path.GetDirectoryName(this.config), true);
		}

		/// <summary>As FVI.FB and OrderToBackup join it: the window, QSI, its delegate, the start.</summary>
		private void Start(JRK mode)
		{
			NSApplication.SharedApplication.Delegate = new FVI();
			this.slots = new QSI();
			this.view.Delegate = new CVI(this.slots);
			this.slots.PB(this.view);
			this.view.SwitchMode(mode, KRK.MacX86);
		}

		/// <summary>What was shown so far (the synchronized writer locks itself while it writes).</summary>
		private string Shown
		{
			get
			{
				lock (this.synced)
					return this.output.ToString();
			}
		}

		private int Count(string line) => Regex.Matches(this.Shown, "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;

		private void Expect(string line, int times = 1)
		{
			// Up to 20 s: the erase's stages and the copies work on the pool's threads.
			bool shown = false;
			for (int i = 0; i < 4 && !shown; i++)
				shown = TestPlugIn.Until(() => Count(line) >= times);
			Assert.True(shown, line + " not shown:\n" + this.Shown);
		}

		internal static void Write<T>(string folder, string name, T content)
		{
			using (var file = File.Create(Path.Combine(folder, name)))
				new XmlSerializer(typeof(T)).Serialize(file, content);
		}

		internal static T Read<T>(string file)
		{
			using (var stream = File.OpenRead(file))
				return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
		}

		/// <summary>A WinPhone phone: its contacts (one without a name), a call, a song, a photo, an address-book backup.</summary>
		private string WinPhone(string name, int contacts = 3)
		{
			LMH[] before = PHE.I.GetDevices();
			string folder = Path.Combine(this.bus.Bus, name);
			foreach (string sub in new[] { "Music", "Pictures", "Documents" })
				Directory.CreateDirectory(Path.Combine(folder, sub));
			Write(folder, "contacts.xml", new ContactContent { Contacts = Enumerable.Range(1, contacts).Select(i => i == 3 ?
				new ContactRecord { Id = i, PhoneNumbers = new[] { new ContactRecord.NormalPropertyRecord { Value = "555 0100" } } } :
				new ContactRecord { Id = i, GivenName = "N" + i, PhoneNumbers = new[] { new ContactRecord.NormalPropertyRecord { Value = "+44 20 7946 000" + i } } }).ToArray() });
			Write(folder, "calllog.xml", new CalllogContent { Calllog = new[] { new CalllogRecord { Id = 1, Number = "5550100", Duration = 9, CallType = RKH.IncomingCallType } } });
			File.WriteAllText(Path.Combine(folder, "Music", "song.mp3"), name);
			File.WriteAllText(Path.Combine(folder, "Pictures", "a.jpg"), "photo");
			File.WriteAllText(Path.Combine(folder, "Documents", name + ".vcf"), "BEGIN:VCARD");
			this.bus.Plug(name, "WinPhone", name);
			Assert.True(TestPlugIn.Until(() => PHE.I.Count > before.Length));
			this.devices[name] = PHE.I.GetDevices().Except(before).Single();
			return folder;
		}

		/// <summary>An iOS phone with a song in its library, and free space (the domain's values the storage reads).</summary>
		private LMH Ios(string name, bool free = true)
		{
			string folder = Path.Combine(this.bus.Bus, name);
			Directory.CreateDirectory(Path.Combine(folder, "Music"));
			IosPhone.Song(Path.Combine(folder, "Music", "one.mp3"), "One", "Ann");
			File.WriteAllText(Path.Combine(folder, "#16648"), "[track]\nId=1\nTitle=One\nArtist=Ann\nLocation=Music:one.mp3\nMediaType=1\nSize=1000\n[playlist]\nId=100\nName=Phone\nMaster=1\nItems=1\n");
			// A serial of its own, apart from the iOS phones of the other tests.
			string serial = Guid.NewGuid().ToString("N");
			this.bus.Plug(name, "iOS", serial);
			if (free)
				File.AppendAllText(Path.Combine(folder, "device.ini"), "#11681/#11722=200000000\n#11681/#11757=100000000\n");
			Assert.True(TestPlugIn.Until(() => PHE.I.GetDevices().Any(d => d.AC.ZD.GU == serial)));
			return PHE.I.GetDevices().Single(d => d.AC.ZD.GU == serial);
		}

		private readonly System.Collections.Generic.Dictionary<string, LMH> devices = new System.Collections.Generic.Dictionary<string, LMH>();

		/// <summary>
		/// A Symbian phone of one volume with room, its contacts as given, plugged in as the
		/// destination; then the source (a WinPhone, unless another is given) and the program's start.
		/// </summary>
		private LMH Symbian(Action<string> contacts, Action source = null)
		{
			string folder = Path.Combine(this.bus.Bus, "n95");
			Directory.CreateDirectory(Path.Combine(folder, "files", "#4224", "C:"));
			File.WriteAllText(Path.Combine(folder, "volumes.ini"), "#4638=#4224/C:,100000000\n");
			contacts(folder);
			this.bus.Plug("n95", "Symbian", "354000000000001");
			Assert.True(TestPlugIn.Until(() => PHE.I.Count == 1));
			LMH destination = PHE.I.GetDevices()[0];
			(source ?? (() => WinPhone("source")))();
			Start(JRK.IOS);
			// A phone is Ready in the source slot, a backup BackupReady.
			Assert.True(TestPlugIn.Until(() => Regex.IsMatch(this.Shown, "^view\tpanelState\tI\t(Backup)?Ready", RegexOptions.Multiline)), this.Shown);
			return destination;
		}

		/// <summary>The contacts in the Symbian phone's folder, once the copy has written them.</summary>
		private ContactRecord[] SymbianContacts(int count)
		{
			string file = Path.Combine(this.bus.Bus, "n95", "contacts.xml");
			ContactRecord[] contacts = null;
			Assert.True(TestPlugIn.Until(() => (contacts = Read<ContactContent>(file).Contacts ?? new ContactRecord[0]).Length == count), File.ReadAllText(file));
			return contacts;
		}

		private LMH Device(string name) => this.devices[name];

		/// <summary>A full copy (no trial limit) as QSI's copy button makes it for a registered program; with no selection given, QSI's.</summary>
		private Thread Copy(LMH destination, LMH source, WQI selection, Action<int> done)
		{
			const System.Reflection.BindingFlags own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			selection = selection ?? (WQI)typeof(QSI).GetMethod("GetSelection", own).Invoke(this.slots, new object[] { false });
			var copy = new JTI(destination, source, selection, int.MaxValue, this.view);
			typeof(QSI).GetField("transferTask", own).SetValue(this.slots, copy);
			var run = new Thread(() => done(copy.pb()));
			run.Start();
			return run;
		}

		[Fact]
		public void ThePlugInsPhonesFillTheSlotsTheCopyButtonFollowsACategoryAndFlipSwapsThem()
		{
			Ios("iphone");
			WinPhone("lumia");
			Start(JRK.IOS);
			// The first phone goes to the destination, the second to the source, each made ready.
			Assert.True(TestPlugIn.Until(() => this.view.Delegate.HB(XQK.Destination) == FRK.iOS));
			Expect("view\tdeviceCount\t2");
			Expect("view\tpanelState\tI\tReady");
			Expect("view\tpanelState\tSecondary\tReady");
			Assert.Equal(0, Count("view\tcopyButton\tTrue"));
			this.view.SelectCategory((YQK)32, true);
			Expect("view\tcopyButton\tTrue");
			// Both phones are in the slots, so none is left to pick.
			this.view.PickDevice(null);
			Expect("view\tdevices\t()");
			// A password for the source's backup is coded (by the crypto the start sets) and kept
			// by the backup, and its contents are shown again.
			YUI.I(new BVI());
			this.view.BackupPassword(new NSString("secret"));
			Assert.NotNull(YUI.Encore("secret"));
			Assert.Equal(YUI.Encore("secret"), ((WinphoneBackupDevice.ZAL)Device("lumia")).OC);
			this.view.FlipDevices(null);
			Assert.True(TestPlugIn.Until(() => this.view.Delegate.HB(XQK.Source) == FRK.iOS));
			Assert.Equal(FRK.None, this.view.Delegate.HB(XQK.Destination));
		}

		[Fact]
		public void TheCopyButtonCopiesTheTrialsContactsUpToItsLimitToThePhoneAndNothingElse()
		{
			Symbian(folder => { }, () => WinPhone("source", 12));
			this.view.SelectCategory((YQK)1, true);
			this.view.SelectCategory((YQK)32, true);
			Expect("view\tcopyButton\tTrue");
			var run = new Thread(() => this.view.StartTransfer(null));
			run.Start();
			Expect("alert\tConfirmDevices\t -> n95");
			Expect("view\ttransferState\t2");
			// Ten rows of contacts, each done; no media row.
			Assert.Equal(1, Regex.Matches(this.Shown, "^view\ttaskRow\t\\d+\tB\t10", RegexOptions.Multiline).Count);
			Assert.Equal(0, Regex.Matches(this.Shown, "^view\ttaskRow\t\\d+\t32", RegexOptions.Multiline).Count);
			Assert.Equal(10, Count("view\titemDone\t"));
			Assert.Equal(new[] { "N1", "N2" }, SymbianContacts(10).Take(2).Select(c => c.GivenName));
			End(run);
		}

		[Fact]
		public void TheFullCopyCopiesEachCategoryTheSourceHolds()
		{
			string destination = WinPhone("dest");
			string source = WinPhone("source");
			// A photo bigger than all the destination's files: the free space there is what it takes.
			File.WriteAllBytes(Path.Combine(source, "Pictures", "a.jpg"), new byte[300000]);
			Start(JRK.IOS);
			Expect("view\tpanelState\tI\tReady");
			int result = -1;
			var selection = new WQI { I = true, AB = true, BB = true, DB = true, EB = true, FB = true };
			Thread run = Copy(Device("dest"), Device("source"), selection, r => result = r);
			Expect("view\ttransferState\t2");
			// The contacts, the backup file and the media each have a row; the call is copied too.
			Assert.Equal(6, Count("view\titemDone\t"));
			Assert.Equal(3, Device("dest").ZB.PO.Count);
			Assert.Equal("5550100", ((IEnumerable)Device("dest").TB.LE).Cast<QKH>().Single().SN);
			Assert.Equal("BEGIN:VCARD", File.ReadAllText(Path.Combine(destination, "Media", "Documents", "source.vcf")));
			Assert.Equal("source", File.ReadAllText(Directory.GetFiles(Path.Combine(destination, "Music"), "song#*.mp3").Single()));
			Assert.Equal(300000, new FileInfo(Directory.GetFiles(Path.Combine(destination, "Music"), "a#*.jpg").Single()).Length);
			// A job's log line throws on its time format, a marker, once the job has run: a job that
			// throws is shown failed.
			Assert.Matches("(?m)^view\ttaskState\t\\d+\tFailed\r?$", this.Shown);
			this.view.TransferWindow.Close();
			Assert.True(run.Join(10000));
			Assert.Equal(1, result);
		}

		[Fact]
		public void TheOptionToClearTheDestinationAsksWhenCategoriesAreCheckedAndTheCopyClearsFirst()
		{
			string destination = WinPhone("dest");
			WinPhone("source");
			Start(JRK.IOS);
			Expect("view\tpanelState\tI\tReady");
			// With no category checked it is turned on without asking; off, always at once.
			int off = Count("view\tappsAndDocs\tFalse");
			this.view.IncludeAppsAndDocs(true);
			Expect("view\tappsAndDocs\tTrue");
			this.view.IncludeAppsAndDocs(false);
			Expect("view\tappsAndDocs\tFalse", off + 1);
			Assert.Equal(0, Count("alert\tUnsupportedCategories\t: (Need_Select_AtLeast_One_Category)"));
			// With one checked, the sheet names it and its answer turns the option on.
			this.view.SelectCategory((YQK)32, true);
			this.view.IncludeAppsAndDocs(true);
			Expect("alert\tUnsupportedCategories\t: (Need_Select_AtLeast_One_Category)");
			Expect("view\tappsAndDocs\tTrue", 2);
			// QSI's selection then has the copy clear the destination first: the WinPhone media
			// list takes that request as a refresh (its clear gives no task), so the destination's
			// song stays and the copied one takes a name of its own.
			Thread run = Copy(Device("dest"), Device("source"), new WQI { EB = true, GB = true }, r => { });
			Expect("view\ttransferState\t2");
			Assert.Equal("dest", File.ReadAllText(Path.Combine(destination, "Music", "song.mp3")));
			Assert.Equal("source", File.ReadAllText(Directory.GetFiles(Path.Combine(destination, "Music"), "song#*.mp3").Single()));
			this.view.TransferWindow.Close();
			Assert.True(run.Join(10000));
		}

		[Fact]
		public void CancelTransferWhileTheFullCopyRunsStopsIt()
		{
			// The Symbian destination reads its contacts when the copy loads them: from a pipe that
			// is written only once the cancel is in.
			LMH destination = Symbian(folder => Process.Start("mkfifo", Path.Combine(folder, "contacts.xml")).WaitForExit());
			Thread run = Copy(destination, Device("source"), new WQI { I = true }, r => { });
			Expect("view\ttaskState\t" + Regex.Match(WaitFor("view\ttaskRow\t"), "\\d+").Value + "\tRunning");
			this.view.CancelTransfer(null);
			Expect("alert\tCancelTransferring\t");
			Expect("view\ttransferState\tCanceled");
			Write(this.bus.Bus, "empty.xml", new ContactContent());
			Process.Start(new ProcessStartInfo("sh", "-c 'cat empty.xml > n95/contacts.xml'") { WorkingDirectory = this.bus.Bus, UseShellExecute = false }).WaitForExit();
			Expect("view\ttransferState\t2");
			Assert.Equal(0, Count("view\titemDone\t"));
			Assert.Equal(0, destination.ZB.PO.Count);
			// As the transfer has ended, the button closes its window.
			End(run);
		}

		[Fact]
		public void ClosingTheTransferWindowWhileTheFullCopyRunsCancelsIt()
		{
			LMH destination = Symbian(folder => Process.Start("mkfifo", Path.Combine(folder, "contacts.xml")).WaitForExit());
			int result = -1;
			Thread run = Copy(destination, Device("source"), new WQI { I = true }, r => result = r);
			Expect("view\ttaskState\t" + Regex.Match(WaitFor("view\ttaskRow\t"), "\\d+").Value + "\tRunning");
			this.view.TransferWindow.Close();
			Assert.True(run.Join(10000));
			Assert.Equal(0, result);
			Write(this.bus.Bus, "empty.xml", new ContactContent());
			Process.Start(new ProcessStartInfo("sh", "-c 'cat empty.xml > n95/contacts.xml'") { WorkingDirectory = this.bus.Bus, UseShellExecute = false }).WaitForExit();
			Expect("view\ttransferState\t2");
			Assert.Equal(0, Count("view\titemDone\t"));
			Assert.Equal(0, destination.ZB.PO.Count);
		}

		[Fact]
		public void TheEraseOfAnIOSPhoneRunsItsStagesAndASecondIsCancelledThenRunsAgain()
		{
			LMH phone = Ios("iphone");
			Start(JRK.IOS);
			Expect("view\tpanelState\tSecondary\tReady");
			// As QSI.PB(sender, e, scanType) makes it for a registered program, and as its start.
			var erase = new YSI { er = 1 };
			erase.I(phone, this.view, ZALRELIN.Device.WipeLevel.All);
			erase.CB();
			Expect("view\twipe\tstart");
			erase.Z(this, EventArgs.Empty);
			Expect("view\twipe\tprogress");
			// Its stages, each ending with its state (the phone has no apps), then the restart.
			Expect("view\twipeStage\t1\tFailed\t100\t1");
			Expect("view\twipeStage\t6\tCompleted\t100\t1");
			Expect("alert\tWipeRestart\t");
			Expect("view\twipeStage\t4\tCompleted\t100\t1");

			erase.I();
			var second = new YSI { er = 1 };
			second.I(phone, this.view, ZALRELIN.Device.WipeLevel.All);
			second.CB();
			Expect("view\twipe\tstart", 2);
			second.Z(this, EventArgs.Empty);
			second.BB();
			Thread.Sleep(2000);
			Assert.Equal(1, Count("view\twipeStage\t6\tCompleted\t100\t1"));
			Assert.Equal(1, Count("alert\tWipeRestart\t"));
			// Started again after the cancel, it runs its stages to the end.
			second.Z(this, EventArgs.Empty);
			Expect("view\twipeStage\t6\tCompleted\t100\t1", 2);
		}

		[Fact]
		public void ThePackagePagesWithoutAnAndroidPhoneTellTheirActionsFailed()
		{
			Start(JRK.Android);
			this.view.PackageState(null);
			Expect("view\tpackageState\tFalse");
			this.view.SendHC(null);
			Expect("view\tpackageResult\tFalse");
			// A package made on another platform than the one chosen is told.
			this.view.ChoosePackagePlatform(KRK.WindowsX86);
			Expect("alert\tPkgPlatformDiffrentForWin_MAC\t");
		}

		[Fact]
		public void TheFullCopyIsRefusedWhenTheDestinationHasNoMoreFreeSpaceThanItTakes()
		{
			Ios("iphone", false);
			WinPhone("source");
			Start(JRK.IOS);
			Expect("view\tpanelState\tI\tReady");
			int result = -1;
			Thread run = Copy(PHE.I.GetDevices()[0], Device("source"), new WQI { EB = true }, r => result = r);
			// The alert tells of it; its default answer refuses the copy, which closes the window.
			Expect("alert\t7\t#15288");
			Assert.True(run.Join(10000));
			Assert.Equal(0, result);
			Assert.Equal(0, Count("view\ttaskState\t1\tRunning"));
		}

		[Fact]
		public void ACategoryThatThePhonesDoNotBothHoldIsNotCheckedAndTheCopyEndsWithoutIt()
		{
			// The Symbian phone has no media library (PB): its category is refused, the contacts are taken.
			LMH destination = Symbian(folder => { });
			this.view.SelectCategory((YQK)32, true);
			this.view.SelectCategory((YQK)1, true);
			Expect("view\tcopyButton\tTrue");
			Thread run = Copy(destination, Device("source"), null, r => { });
			Expect("view\ttransferState\t2");
			Assert.Equal(0, Regex.Matches(this.Shown, "^view\ttaskRow\t\\d+\t32", RegexOptions.Multiline).Count);
			Assert.Equal(2, SymbianContacts(3).Count(c => c.GivenName != null));
			this.view.TransferWindow.Close();
			Assert.True(run.Join(10000));
		}

		[Fact]
		public void AContactOfTheSameNameAndNumberIsMergedIntoTheDestinationsOwn()
		{
			LMH destination = Symbian(folder => Write(folder, "contacts.xml", new ContactContent { Contacts = new[] { new ContactRecord { Id = 9, GivenName = "N1", PhoneNumbers = new[] {
				new ContactRecord.NormalPropertyRecord { Value = "+44 20 7946 0001" }, new ContactRecord.NormalPropertyRecord { Value = "+999" } } } } }));
			Thread run = Copy(destination, Device("source"), new WQI { I = true }, r => { });
			Expect("view\ttransferState\t2");
			// N1 is the destination's, kept on the phone with both its numbers; the other two are added.
			Assert.Equal(3, Count("view\titemDone\t"));
			ContactRecord merged = SymbianContacts(3).Single(c => c.Id == 9);
			Assert.Equal(new[] { "+44 20 7946 0001", "+999" }, merged.PhoneNumbers.Select(p => p.Value).OrderBy(v => v));
			this.view.TransferWindow.Close();
			Assert.True(run.Join(10000));
		}

		[Fact]
		public void ABackupsContactsReachTheSymbianPhoneWithTheirNames()
		{
			LMH destination = Symbian(folder => { }, () => {
				string backup = Path.Combine(this.bus.Bus, "bb");
				Directory.CreateDirectory(backup);
				Tests.BlackBerryBackup.Backups.Write(Path.Combine(backup, "backup.tar"), new System.Collections.Generic.Dictionary<string, byte[]> {
					{ "contacts.xml", Tests.BlackBerryBackup.Backups.Xml(new ContactContent { Contacts = new[] {
						new ContactRecord { Id = 1, GivenName = "Ann", FamilyName = "Lee", PhoneNumbers = new[] { new ContactRecord.NormalPropertyRecord { Value = "5550100001" } } },
						new ContactRecord { Id = 2, GivenName = "Bob", FamilyName = "Ray", Emails = new[] { new ContactRecord.NormalPropertyRecord { Value = "bob@example.org" } } } } }) } });
				this.bus.Plug("bb", "BackedUp", "B1");
				Assert.True(TestPlugIn.Until(() => PHE.I.Count == 2));
				this.devices["bb"] = PHE.I.GetDevices()[1];
			});
			Thread run = Copy(destination, Device("bb"), new WQI { I = true }, r => { });
			Expect("view\ttransferState\t2");
			Assert.Matches("(?m)^view\titemRow\t\\d+\tAnn Lee\t", this.Shown);
			ContactRecord[] contacts = SymbianContacts(2);
			Assert.Equal(new[] { "Ann", "Lee" }, new[] { contacts[0].GivenName, contacts[0].FamilyName });
			Assert.Equal("bob@example.org", contacts[1].Emails.Single().Value);
			this.view.TransferWindow.Close();
			Assert.True(run.Join(10000));
		}

		/// <summary>The cancel button once the copy has ended: the window closes, and with it the copy's sheet.</summary>
		private void End(Thread run)
		{
			this.view.CancelTransfer(null);
			Assert.True(run.Join(10000));
			Expect("closed\tTransferWindow");
		}

		private string WaitFor(string start)
		{
			Assert.True(TestPlugIn.Until(() => this.Shown.Contains(start)), start + " not shown:\n" + this.Shown);
			string shown = this.Shown;
			return shown.Substring(shown.IndexOf(start) + start.Length);
		}
	}
}
