using System;
using System.IO;
using System.Linq;
using A;
using Tests.Program;

namespace Tests.Ios
{
	/// <summary>
	/// An iOS phone folder on the tests' bus, its device made by the iOS plug-in's own entry: three
	/// songs in its Music folder and its library database listing them (the player database engine's
	/// text, in the file the hidden table names #16648), two photos.
	/// </summary>
	internal sealed class IosPhone : IDisposable
	{
		public readonly TestPlugIn Bus = new TestPlugIn();
		public readonly string Folder;

		public IosPhone(string extra = "")
		{
			Folder = Path.Combine(Bus.Bus, "phone");
			Directory.CreateDirectory(Path.Combine(Folder, "Music"));
			Directory.CreateDirectory(Path.Combine(Folder, "DCIM"));
			Song(Path.Combine(Folder, "Music", "one.mp3"), "One", "Ann");
			Song(Path.Combine(Folder, "Music", "two.mp3"), "Two", "Ben");
			Song(Path.Combine(Folder, "Music", "three.mp3"), null, "Cy");
			File.WriteAllBytes(Path.Combine(Folder, "DCIM", "a.jpg"), new byte[] { 1 });
			File.WriteAllBytes(Path.Combine(Folder, "DCIM", "b.jpg"), new byte[] { 2 });
			File.WriteAllText(Path.Combine(Folder, "#16648"),
				Track(1, "One", "Ann", "Pop", "Music:one.mp3") + Track(2, "Two", "Ben", "Rock", "Music:two.mp3") + Track(3, null, "Cy", "Pop", "Music:three.mp3") +
				"[playlist]\nId=100\nName=Phone\nMaster=1\nItems=1,2,3\n");
			Bus.Plug("phone", "iOS", "IOS1");
			if (extra.Length > 0)
				File.AppendAllText(Path.Combine(Folder, "device.ini"), extra);
			TestPlugIn.Until(() => PHE.I.Count == 1);
			Device = (LYF)PHE.I.GetDevices().Single();
		}

		public LYF Device { get; private set; }

		public void Set(string text)
		{
			string ini = Path.Combine(Folder, "device.ini");
			File.WriteAllText(ini + ".tmp", File.ReadAllText(ini) + text);
			File.Copy(ini + ".tmp", ini, true);
		}

		/// <summary>Connects the device as the slot does; true once connected.</summary>
		public bool Connect()
		{
			return Device.AC.UB(CZD.Full, IntPtr.Zero, NZD.None, null, null).FE(20000);
		}

		static string Track(long id, string title, string artist, string genre, string location)
		{
			return "[track]\nId=" + id + (title == null ? "" : "\nTitle=" + title) + "\nArtist=" + artist + "\nGenre=" + genre + "\nLocation=" + location + "\nMediaType=1\nSize=1000\nDuration=2000\n";
		}

		/// <summary>A short MPEG audio file with ID3 tags (title and artist).</summary>
		public static void Song(string path, string title, string artist)
		{
			byte[] frame = new byte[417];
			frame[0] = 0xFF;
			frame[1] = 0xFB;
			frame[2] = 0x90;
			using (var stream = File.Create(path)) {
				for (int i = 0; i < 20; i++)
					stream.Write(frame, 0, frame.Length);
			}
			using (TagLib.File file = TagLib.File.Create(path)) {
				if (title != null)
					file.Tag.Title = title;
				file.Tag.Performers = new[] { artist };
				file.Save();
			}
		}

		public void Dispose()
		{
			Bus.Dispose();
		}
	}
}
