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
		private readonly TestPlugIn bus = new TestPlugIn();
		private readonly UQK view = new UQK();

		public JobTests()
		{
			VUI.I = new VUI(this.config);
			Console.SetOut(TextWriter.Synchronized(this.output));
		}

		public void Dispose()
		{
			this.bus.Dispose();
			Console.SetOut(this.console);
			if (Directory.Exists(Path.GetDirectoryName(this.config)))
				Directory.Delete(Path.GetDirectoryName(this.config), true);
		}

		/// <summary>As FVI.FB and OrderToBackup join it: the window, QSI, its delegate, the start.</summary>
		private void Start(JRK mode)
		{
			NSApplication.SharedApplication.Delegate = new FVI();
			var slots = new QSI();
			this.view.Delegate = new CVI(slots);
			slots.PB(this.view);
			this.view.SwitchMode(mode, KRK.MacX86);
		}

		private string Shown => this.output.ToString();

		private int Count(string line) => Regex.Matches(this.Shown, "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;

		private void Expect(string line, int times = 1)
		{
			Assert.True(TestPlugIn.Until(() => Count(line) >= times), line + " not shown:\n" + this.Shown);
		}

		private static void Write<T>(string folder, string name, T content)
		{
			using (var file = File.Create(Path.Combine(folder, name)))
				new XmlSerializer(typeof(T)).Serialize(file, content);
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
		private LMH Ios(string name)
		{
			string folder = Path.Combine(this.bus.Bus, name);
			Directory.CreateDirectory(Path.Combine(folder, "Music"));
			IosPhone.Song(Path.Combine(folder, "Music", "one.mp3"), "One", "Ann");
			File.WriteAllText(Path.Combine(folder, "#16648"), "[track]\nId=1\nTitle=One\nArtist=Ann\nLocation=Music:one.mp3\nMediaType=1\nSize=1000\n[playlist]\nId=100\nName=Phone\nMaster=1\nItems=1\n");
			this.bus.Plug(name, "iOS", name);
			File.AppendAllText(Path.Combine(folder, "device.ini"), "os=9.0\n#11681/#11722=200000000\n#11681/#11757=100000000\n");
			Assert.True(TestPlugIn.Until(() => PHE.I.GetDevices().Any(d => d.AC.ZD.GU == name)));
			return PHE.I.GetDevices().Single(d => d.AC.ZD.GU == name);
		}

		private readonly System.Collections.Generic.Dictionary<string, LMH> devices = new System.Collections.Generic.Dictionary<string, LMH>();

		private LMH Device(string name) => this.devices[name];

		/// <summary>A full copy (no trial limit) as QSI's copy button makes it for a registered program.</summary>
		private Thread Copy(LMH destination, LMH source, WQI selection, Action<int> done)
		{
			var run = new Thread(() => done(new JTI(destination, source, selection, int.MaxValue, this.view).pb()));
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
			this.view.FlipDevices(null);
			Assert.True(TestPlugIn.Until(() => this.view.Delegate.HB(XQK.Source) == FRK.iOS));
			Assert.Equal(FRK.None, this.view.Delegate.HB(XQK.Destination));
		}

		[Fact]
		public void TheCopyButtonCopiesTheTrialsContactsUpToItsLimitAndNothingElse()
		{
			WinPhone("dest");
			WinPhone("source", 12);
			Start(JRK.IOS);
			Expect("view\tcopyButton\tFalse");
			this.view.SelectCategory((YQK)1, true);
			this.view.SelectCategory((YQK)32, true);
			Expect("view\tcopyButton\tTrue");
			var run = new Thread(() => this.view.StartTransfer(null));
			run.Start();
			Expect("alert\tConfirmDevices\t -> ");
			Expect("view\ttransferState\t2");
			// Ten rows of contacts, each done; no media row.
			Assert.Equal(1, Regex.Matches(this.Shown, "^view\ttaskRow\t\\d+\tB\t10", RegexOptions.Multiline).Count);
			Assert.Equal(0, Regex.Matches(this.Shown, "^view\ttaskRow\t\\d+\t32", RegexOptions.Multiline).Count);
			Assert.Equal(10, Count("view\titemDone\t"));
			Assert.Equal(10, Device("dest").ZB.PO.Count);
			this.view.CancelTransfer(null);
			Assert.True(run.Join(10000));
			Expect("closed\tTransferWindow");
		}

		[Fact]
		public void TheFullCopyCopiesEachCategoryTheSourceHolds()
		{
			string destination = WinPhone("dest");
			WinPhone("source");
			Start(JRK.IOS);
			Expect("view\tpanelState\tI\tReady");
			int result = -1;
			var selection = new WQI { I = true, AB = true, BB = true, DB = true, EB = true, FB = true, Z = true };
			Thread run = Copy(Device("dest"), Device("source"), selection, r => result = r);
			Expect("view\ttransferState\t2");
			// The contacts, the backup file and the media each have a row; the call is copied too.
			Assert.Equal(6, Count("view\titemDone\t"));
			Assert.Equal(3, Device("dest").ZB.PO.Count);
			Assert.Equal("5550100", ((IEnumerable)Device("dest").TB.LE).Cast<QKH>().Single().SN);
			Assert.Equal("BEGIN:VCARD", File.ReadAllText(Path.Combine(destination, "Media", "Documents", "source.vcf")));
			Assert.Equal("source", File.ReadAllText(Directory.GetFiles(Path.Combine(destination, "Music"), "song#*.mp3").Single()));
			Assert.Single(Directory.GetFiles(Path.Combine(destination, "Music"), "a#*.jpg"));
			this.view.TransferWindow.Close();
			Assert.True(run.Join(10000));
			Assert.Equal(1, result);
		}
	}
}
