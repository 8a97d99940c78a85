using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using A;
using Tests.Program;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace Tests.Android
{
	/// <summary>
	/// An Android phone folder plugged into the tests' bus with its device.ini's extra lines: two
	/// user apps, a system app, three contacts, a message, two photos and a song; and the main
	/// window's logic (QSI) started as OrderToBackup starts it, in the Android mode. Output is what
	/// the program printed meanwhile.
	/// </summary>
	internal sealed class AndroidPhone : IDisposable
	{
		public readonly TestPlugIn Bus = new TestPlugIn();
		public readonly string Folder;
		public readonly UQK View = new UQK();
		private readonly StringWriter output = new StringWriter();
		private readonly TextWriter writer;
		private readonly TextWriter console = Console.Out;
		private readonly string config = Path.Combine(Path.GetTempPath(), "pt-android-" + Guid.NewGuid().ToString("N"), "PhoneTransfer.ini");

		public AndroidPhone(string extra)
		{
			writer = TextWriter.Synchronized(output);
			Console.SetOut(writer);
			VUI.I = new VUI(config);
			Folder = Path.Combine(Bus.Bus, "pixel");
			foreach (string file in new[] { "data/app/maps.apk", "data/app/chat.apk", "system/app/phone.apk", "DCIM/a.jpg", "DCIM/b.jpg", "Music/song.mp3" }) {
				Directory.CreateDirectory(Path.GetDirectoryName(PathOf(file)));
				File.WriteAllBytes(PathOf(file), new byte[] { 1, 2, 3 });
			}
			Save("contacts.xml", new ContactContent { Contacts = new[] {
				new ContactRecord { Id = 1, GivenName = "Ann", FullName = "Ann" },
				new ContactRecord { Id = 2, GivenName = "Bob", FullName = "Bob" },
				new ContactRecord { Id = 3, GivenName = "Cid", FullName = "Cid" },
			} });
			Save("messages.xml", new MessageContent { Threads = new[] { new MsgThreadRecord { Id = 1, Numbers = new[] { "5550100001" },
				Items = new[] { new MsgItemRecord { Id = 1, Number = "5550100001", Content = "Hi", Time = new DateTime(2024, 5, 1) } } } } });
			var slots = new QSI();
			View.Delegate = new CVI(slots);
			slots.PB(View);
			View.SwitchMode(JRK.Android, KRK.MacX86);
			Bus.Plug("pixel", "Android", "P1", extra);
		}

		public string Output {
			get {
				lock (writer)
					return output.ToString();
			}
		}

		public string PathOf(string file) => Path.Combine(Folder, file.Replace('/', Path.DirectorySeparatorChar));

		/// <summary>What the device manager made of the phone, once it is in the destination slot.</summary>
		public LMH Device => TestPlugIn.Until(() => View.Delegate.HB(XQK.Destination) == FRK.Android) ? PHE.I.GetDevices().Single() : null;

		/// <summary>Changes the phone: the lines are added to its device.ini.</summary>
		public void Set(string lines)
		{
			string ini = PathOf("device.ini");
			File.WriteAllText(ini + ".tmp", File.ReadAllText(ini) + lines);
			File.Replace(ini + ".tmp", ini, null);
		}

		public bool Shows(string line) => TestPlugIn.Until(() => Output.Contains(line));

		private void Save<T>(string file, T content)
		{
			using (var stream = File.Create(PathOf(file)))
				new XmlSerializer(typeof(T)).Serialize(stream, content);
		}

		public void Dispose()
		{
			Console.SetOut(console);
			Bus.Dispose();
			if (Directory.Exists(Path.GetDirectoryName(config)))
				Directory.Delete(Path.GetDirectoryName(config), true);
		}
	}
}
