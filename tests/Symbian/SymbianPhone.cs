using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using A;
using Tests.Program;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace Tests.Symbian
{
	/// <summary>
	/// A Symbian phone plugged into the tests' bus, as the stand-in of the PC-connectivity API reads
	/// it (stubs/ConnAPI): three contacts (one with no name) in two groups, a message folder with
	/// texts from two numbers and a picture message, an empty outbox (the folder the plug-in sends
	/// from is the marker #4613), pictures in two folders, two documents, a song, two volumes.
	/// Device is what the device manager made of it.
	/// </summary>
	internal sealed class SymbianPhone : IDisposable
	{
		public static readonly DateTime Day = new DateTime(2024, 5, 1, 9, 0, 0);
		public readonly TestPlugIn Bus = new TestPlugIn();
		public readonly string Folder;
		public readonly JEK Device;

		public SymbianPhone()
		{
			this.Folder = Path.Combine(this.Bus.Bus, "n95");
			Directory.CreateDirectory(this.Folder);
			Save("contacts.xml", new ContactContent { Contacts = new[] {
				Contact(1, "Ann", "+111", 1),
				Contact(2, "Bob", "+222", 2),
				Contact(3, null, "+333", 1),
			} });
			Save("messages.xml", new MessageContent { Threads = new[] {
				new MsgThreadRecord { Id = 1, DisplayName = "Inbox", Items = new[] {
					Message(1, "+111", "Hello", SOH.Sms, false, 1),
					Message(2, "+222", "Hi", SOH.Sms, true, 2),
					Message(3, "+111", "Again", SOH.Sms, true, 3),
					Message(4, "+222", "Look", SOH.Mms, false, 4),
				} },
				new MsgThreadRecord { Id = 3, DisplayName = "#4613", Items = new MsgItemRecord[0] },
			} });
			this.Put("#4224/C:/Images/Holiday/a.#4498", 10);
			this.Put("#4224/C:/Images/Holiday/b.#4505", 20);
			this.Put("#4224/C:/Images/Work/c.#4514", 30);
			this.Put("#4224/C:/Images/Work/notes.txt", 5);
			this.Put("#4224/E:/Docs/report.#4735", 40);
			this.Put("#4224/E:/Docs/letter.#4742", 50);
			this.Put("#4224/E:/Music/song.mp3", 60);
			File.WriteAllText(Path.Combine(this.Folder, "volumes.ini"), "#4638=#4224/C:,1000\n#4645=#4224/E:,2000\n");
			this.Bus.Plug("n95", "Symbian", "354000000000001");
			TestPlugIn.Until(() => PHE.I.Count == 1);
			this.Device = (JEK)PHE.I.GetDevices().Single();
		}

		public string PathOf(string file)
		{
			return Path.Combine(this.Folder, "files", file.Replace('/', Path.DirectorySeparatorChar));
		}

		/// <summary>Writes a file of the phone, of so many bytes.</summary>
		public void Put(string file, int length)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(this.PathOf(file)));
			File.WriteAllBytes(this.PathOf(file), Enumerable.Range(0, length).Select(i => (byte)i).ToArray());
		}

		public T Load<T>(string file)
		{
			using (FileStream stream = File.OpenRead(Path.Combine(this.Folder, file)))
				return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
		}

		public void Dispose()
		{
			this.Bus.Dispose();
		}

		private void Save<T>(string file, T content)
		{
			using (FileStream stream = File.Create(Path.Combine(this.Folder, file)))
				new XmlSerializer(typeof(T)).Serialize(stream, content);
		}

		private static ContactRecord Contact(int id, string name, string number, int group)
		{
			return new ContactRecord {
				Id = id,
				GivenName = name,
				PhoneNumbers = new[] { new ContactRecord.NormalPropertyRecord { Name = "33", Value = number } },
				Groups = new[] { new ContactRecord.GroupPropertyRecord { GroupId = group } },
			};
		}

		private static MsgItemRecord Message(int id, string number, string text, SOH kind, bool read, int hour)
		{
			return new MsgItemRecord { Id = id, Number = number, Content = text, SmsType = kind, Read = read, Time = Day.AddHours(hour), ThreadId = 1 };
		}
	}
}
