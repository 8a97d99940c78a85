// Stands in for the WinPhone connection library that 002_A's plug-in opens to a phone: the
// connection JQH (opened and closed by IQH) and the entries it lists, KQH (a file KSH, a playlist
// LSH, a storage JSH). Here a phone is a folder of the bus (DESIGN.md, "Devices"): its one storage,
// \Phone, is the folder, a path on the phone is a path under it with \ or / between its parts, and
// its records (contacts, call log, message threads) are XML files of 008_A's record classes in it,
// as XmlSerializer writes them (contacts.xml a ContactContent, calllog.xml a CalllogContent,
// messages.xml a MessageContent). A playlist is a .wpl file of one entry a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Devices;

namespace A
{
	/// <summary>What an entry on the phone is.</summary>
	public enum LQH
	{
		File,
		Folder,
		Playlist,
		Backup,
		Storage,
	}

	public static class IQH
	{
		/// <summary>Opens the connection to the phone on the bus with this serial; null when no phone has it.</summary>
		public static JQH I(string serial, string password)
		{
			string folder = DeviceBus.Find(serial);
			return folder == null ? null : new JQH(folder);
		}

		/// <summary>Closes the connection: its entries reach the phone no more.</summary>
		public static void I(JQH connection)
		{
			connection.Close();
		}
	}

	/// <summary>
	/// The connection's methods: the library names them I as it names the list of storages (JQH.I),
	/// which C# allows only with the methods in a base class. I() lists the phone's files, I(path)
	/// makes a folder and Z(path) finds one, I&lt;T&gt;() reads the phone's records of a kind.
	/// </summary>
	public class PhoneFolder
	{
		internal const string Storage = "Phone";
		private static readonly Dictionary<string, string[]> records = new Dictionary<string, string[]> {
			{ "ContactRecord", new[] { "contacts.xml", "Contacts" } },
			{ "CalllogRecord", new[] { "calllog.xml", "Calllog" } },
			{ "MsgThreadRecord", new[] { "messages.xml", "Threads" } },
		};
		private readonly string folder;
		private bool closed;

		internal PhoneFolder(string folder)
		{
			this.folder = folder;
		}

		public List<KQH> I()
		{
			var entries = new List<KQH>();
			var folders = new Dictionary<string, KSH>();
			string[] files = Directory.GetFiles(this.Local("\\" + Storage), "*", SearchOption.AllDirectories);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files) {
				string relative = file.Substring(this.folder.Length).Replace(Path.DirectorySeparatorChar, '\\');
				string name = Path.GetFileName(file);
				if (relative == "\\" + BusDevice.InfoFile || relative == "\\shell.log" || this.IsRecords(relative))
					continue;
				string parentPath = "\\" + Storage + relative.Substring(0, relative.Length - name.Length - 1);
				KSH parent;
				if (!folders.TryGetValue(parentPath, out parent)) {
					parent = new KSH(this, parentPath, LQH.Folder);
					folders.Add(parentPath, parent);
				}
				if (string.Equals(Path.GetExtension(name), ".wpl", StringComparison.OrdinalIgnoreCase))
					entries.Add(new LSH(this, parent, Path.GetFileNameWithoutExtension(name), null));
				else
					entries.Add(new KSH(parentPath, parent, name, null, LQH.File));
			}
			return entries;
		}

		/// <summary>Makes the folder at the path (and those above it).</summary>
		public KSH I(string path)
		{
			string local = this.Local(path);
			if (local == null)
				return null;
			Directory.CreateDirectory(local);
			return new KSH(this, path, LQH.Folder);
		}

		/// <summary>The folder at the path, or null when there is none.</summary>
		public KSH Z(string path)
		{
			string local = this.Local(path);
			return local != null && Directory.Exists(local) ? new KSH(this, path, LQH.Folder) : null;
		}

		/// <summary>The phone's records of the kind T (none when the phone holds no file of them).</summary>
		public T[] I<T>() where T : class
		{
			string[] kind;
			if (this.closed || !records.TryGetValue(typeof(T).Name, out kind))
				return null;
			string file = Path.Combine(this.folder, kind[0]);
			if (!File.Exists(file))
				return new T[0];
			using (XmlReader reader = XmlReader.Create(file)) {
				if (!reader.ReadToDescendant(kind[1]))
					return new T[0];
				return (T[])new XmlSerializer(typeof(T[]), new XmlRootAttribute(kind[1])).Deserialize(reader);
			}
		}

		internal void Close()
		{
			this.closed = true;
		}

		/// <summary>The file or folder of this computer a path on the phone is, or null off the phone's storage.</summary>
		internal string Local(string path)
		{
			if (this.closed || path == null)
				return null;
			string[] parts = path.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0 || parts[0] != Storage)
				return null;
			parts[0] = this.folder;
			return Path.Combine(parts);
		}

		/// <summary>The bytes the storage's files take.</summary>
		internal long Used()
		{
			long used = 0;
			foreach (string file in Directory.GetFiles(this.folder, "*", SearchOption.AllDirectories))
				used += new FileInfo(file).Length;
			return used;
		}

		/// <summary>The storage's free bytes: the disk's.</summary>
		internal long Free()
		{
			return new DriveInfo(this.folder).AvailableFreeSpace;
		}

		private bool IsRecords(string relative)
		{
			foreach (string[] kind in records.Values) {
				if (relative == "\\" + kind[0])
					return true;
			}
			return false;
		}
	}

	/// <summary>The connection to a phone: I, its storages (one, the phone folder).</summary>
	public class JQH : PhoneFolder
	{
		internal JQH(string folder)
			: base(folder)
		{
		}

		public new List<JSH> I
		{
			get { return new List<JSH> { new JSH(this) }; }
		}
	}

	/// <summary>An entry on the phone: its path I, key AB (the path) and name BB, its kind and the folder it is in.</summary>
	public class KQH
	{
		internal readonly PhoneFolder Phone;

		internal KQH(PhoneFolder phone, string path, KQH parent, string name, LQH kind)
		{
			this.Phone = phone;
			this.I = path;
			this.Parent = parent;
			this.BB = name;
			this.Kind = kind;
		}

		public string I { get; private set; }

		public string AB
		{
			get { return this.I; }
		}

		public string BB { get; private set; }

		public LQH Kind { get; private set; }

		public KQH Parent { get; private set; }
	}

	/// <summary>A storage of the phone: I the bytes it holds in all, Z those free (the disk's).</summary>
	public class JSH : KQH
	{
		internal JSH(PhoneFolder phone)
			: base(phone, "\\" + PhoneFolder.Storage, null, PhoneFolder.Storage, LQH.Storage)
		{
		}

		public new long I
		{
			get { return this.Phone.Used() + this.Phone.Free(); }
		}

		public long Z
		{
			get { return this.Phone.Free(); }
		}
	}

	/// <summary>
	/// A file's methods (KSH), in a base class of their own as JQH's are: I() whether the file is on
	/// the phone, I(task) its content to read, I(task, data) writes the data as its content.
	/// </summary>
	public class PhoneFile : KQH
	{
		internal PhoneFile(PhoneFolder phone, string path, KQH parent, string name, LQH kind)
			: base(phone, path, parent, name, kind)
		{
		}

		public bool I()
		{
			string local = this.Phone.Local(((KQH)this).I);
			return local != null && File.Exists(local);
		}

		public Stream I(object task)
		{
			return File.OpenRead(this.Phone.Local(((KQH)this).I));
		}

		public bool I(object task, Stream data)
		{
			string local = this.Phone.Local(((KQH)this).I);
			if (local == null)
				return false;
			Directory.CreateDirectory(Path.GetDirectoryName(local));
			using (FileStream file = File.Create(local))
				data.CopyTo(file);
			return true;
		}
	}

	/// <summary>A file (or folder) on the phone, in the folder parent at parentPath; I is its length.</summary>
	public class KSH : PhoneFile
	{
		public KSH(string parentPath, KQH parent, string name, string key, LQH kind)
			: base(parent.Phone, parentPath + "\\" + name, parent, name, kind)
		{
		}

		internal KSH(PhoneFolder phone, string path, LQH kind)
			: base(phone, path, null, Path.GetFileName(path.TrimEnd('\\', '/')), kind)
		{
		}

		public new long I
		{
			get
			{
				string local = this.Phone.Local(((KQH)this).I);
				return local != null && File.Exists(local) ? new FileInfo(local).Length : 0;
			}
		}
	}

	/// <summary>A playlist on the phone, named without its .wpl: I() reads its entries, I(entries) makes it, Z(entries) writes it anew.</summary>
	public class LSH : KQH
	{
		public LSH(JQH phone, KSH parent, string name, string key)
			: this((PhoneFolder)phone, parent, name, key)
		{
		}

		internal LSH(PhoneFolder phone, KSH parent, string name, string key)
			: base(phone, ((KQH)parent).I + "\\" + name + ".wpl", parent, name, LQH.Playlist)
		{
		}

		public List<string> I()
		{
			return new List<string>(File.ReadAllLines(this.Phone.Local(((KQH)this).I)));
		}

		public bool I(List<string> entries)
		{
			string local = this.Phone.Local(((KQH)this).I);
			if (local == null)
				return false;
			Directory.CreateDirectory(Path.GetDirectoryName(local));
			File.WriteAllLines(local, entries);
			return true;
		}

		public void Z(List<string> entries)
		{
			this.I(entries);
		}
	}
}
