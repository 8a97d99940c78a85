// Stands in for the PC-connectivity API of the phone's maker, the native library (Windows only, not
// to be had) that 011_A's Symbian plug-in reaches the phone through, HCK being its wrapper. A phone
// is a folder of the device bus (DESIGN.md, "Devices"), found by its serial number:
// - files/ is its file system: the parts of a path, between backslashes, are folders under files/
//   (the plug-in's root path is a hidden string, the marker #4224, so its volumes are found in
//   files/#4224);
// - volumes.ini has a line "memory=folder,capacity" per volume: its memory type (the plug-in asks
//   for its two by the markers #4638 and #4645), its folder under files/ ('/' between parts) and
//   its size in bytes; what the files in the folder take is used, the rest free;
// - contacts.xml (ContactContent) holds the contacts, which the API hands over one by one as the
//   XML of their record (ContactRecord);
// - messages.xml (MessageContent) holds the message folders, a MsgThreadRecord each (Id the
//   folder's number, DisplayName its name), and their messages as its Items.
// The handles are those of the stand-in's own objects. A call gives 0, or -1 on an error and at the
// end of a list. What a read of an item hands over stays valid until the next read or the close.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Serialization;
using Devices;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace A
{
	internal static class HCK
	{
		const int Contacts = 1, TextMessages = 4, MultimediaMessages = 5;
		// A message's status (PAK): read or unread, and the format of its body: text.
		const int UnreadStatus = 4, ReadStatus = 5, TextFormat = 1 << 8;
		const int BlockSize = 0x10000, ReadBlock = 1, WriteBlock = 2;

		static readonly XmlSerializer ContactFile = new XmlSerializer(typeof(ContactContent));
		static readonly XmlSerializer MessageFile = new XmlSerializer(typeof(MessageContent));
		static readonly XmlSerializer ContactItem = new XmlSerializer(typeof(ContactRecord));

		/// <summary>What a handle stands for, on a phone: it fails once the phone has left the bus.</summary>
		class Session
		{
			public string Phone;
		}

		sealed class FileSystem : Session
		{
			public readonly List<string[]> Volumes = new List<string[]>();
		}

		sealed class Search : Session
		{
			public FileSystem System;
			public string Path;
			public Queue<string> Folders, Files;
		}

		sealed class Content : Session
		{
			public int Target;
			public bool Batch, Pending;
			public List<ContactRecord> Contacts;
			public MessageContent Messages;
			public readonly List<IntPtr> Held = new List<IntPtr>();
		}

		public static int OpenFileSystem(string device, out IntPtr fs)
		{
			fs = IntPtr.Zero;
			string phone = DeviceBus.Find(device);
			if (phone == null)
				return -1;
			var system = new FileSystem { Phone = phone };
			fs = Handle(system);
			return AB(fs);
		}

		public static int CloseFileSystem(IntPtr fs)
		{
			return Free(fs);
		}

		/// <summary>Reads the volumes anew.</summary>
		public static int AB(IntPtr fs)
		{
			FileSystem system = Target<FileSystem>(fs);
			if (system == null)
				return -1;
			system.Volumes.Clear();
			string file = Path.Combine(system.Phone, "volumes.ini");
			if (File.Exists(file)) {
				foreach (string line in File.ReadAllLines(file)) {
					int equals = line.IndexOf('=');
					string[] values = line.Substring(equals + 1).Split(',');
					if (equals > 0 && values.Length == 2)
						system.Volumes.Add(new[] { line.Substring(0, equals).Trim(), values[0].Trim(), values[1].Trim() });
				}
			}
			return 0;
		}

		/// <summary>The free, total and used bytes of the volume of a memory type.</summary>
		public static int I(IntPtr fs, string memory, out long free, out long total, out long used)
		{
			free = total = used = 0;
			FileSystem system = Target<FileSystem>(fs);
			string[] volume = system == null ? null : system.Volumes.Find(v => v[0] == memory);
			if (volume == null || !long.TryParse(volume[2], out total))
				return -1;
			string folder = VolumeFolder(system, volume);
			if (Directory.Exists(folder)) {
				foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
					used += new FileInfo(file).Length;
			}
			free = Math.Max(0L, total - used);
			return 0;
		}

		/// <summary>Begins a search of a folder's folders (Z) and files (NextFile).</summary>
		public static int I(IntPtr fs, int options, ref IntPtr find, string path)
		{
			FileSystem system = Target<FileSystem>(fs);
			string folder = system == null ? null : Local(system.Phone, path);
			if (folder == null || !Directory.Exists(folder))
				return -1;
			string[] folders = Directory.GetDirectories(folder), files = Directory.GetFiles(folder);
			Array.Sort(folders, StringComparer.Ordinal);
			Array.Sort(files, StringComparer.Ordinal);
			find = Handle(new Search { Phone = system.Phone, System = system, Path = path, Folders = new Queue<string>(folders), Files = new Queue<string>(files) });
			return 0;
		}

		/// <summary>The next folder of a search, into an XBK.</summary>
		public static int Z(IntPtr find, IntPtr info)
		{
			return Next(find, info, true);
		}

		/// <summary>The next file of a search, into an XBK.</summary>
		public static int NextFile(IntPtr find, IntPtr info)
		{
			return Next(find, info, false);
		}

		/// <summary>Frees what a search's XBK holds.</summary>
		public static int GB(IntPtr info)
		{
			Marshal.DestroyStructure(info, typeof(XBK));
			return 0;
		}

		/// <summary>Ends a search.</summary>
		public static int BB(IntPtr find)
		{
			return Free(find);
		}

		/// <summary>A folder's details (of path, or of the folder name in it), into an ACK.</summary>
		public static int I(IntPtr fs, int options, string name, string path, IntPtr info, FolderInfoCallback callback)
		{
			FileSystem system = Target<FileSystem>(fs);
			string folder = system == null ? null : Local(system.Phone, name == null ? path : path + "\\" + name);
			if (folder == null || !Directory.Exists(folder))
				return -1;
			var details = (ACK)Marshal.PtrToStructure(info, typeof(ACK));
			details.Z = Path.GetFileName(folder);
			details.AB = Directory.GetFiles(folder).Length;
			details.BB = Directory.GetDirectories(folder).Length;
			Marshal.StructureToPtr(details, info, false);
			if (callback != null)
				callback(info);
			return 0;
		}

		/// <summary>Frees what an ACK holds.</summary>
		public static int HB(IntPtr info)
		{
			Marshal.DestroyStructure(info, typeof(ACK));
			return 0;
		}

		/// <summary>Reads a file, handing it to the callback block by block; a callback that gives other than 0 stops it.</summary>
		public static int ReadFile(IntPtr fs, string path, FileDataCallback callback)
		{
			FileSystem system = Target<FileSystem>(fs);
			string local = system == null ? null : Local(system.Phone, path);
			if (local == null || !File.Exists(local))
				return -1;
			byte[] block = new byte[BlockSize];
			IntPtr buffer = Marshal.AllocHGlobal(BlockSize);
			try {
				using (FileStream file = File.OpenRead(local)) {
					int length;
					while ((length = file.Read(block, 0, BlockSize)) > 0) {
						Marshal.Copy(block, 0, buffer, length);
						int last = file.Position == file.Length ? 1 : 0;
						if (callback(ReadBlock, ref last, BlockSize, ref length, buffer) != 0)
							return -1;
					}
				}
			} finally {
				Marshal.FreeHGlobal(buffer);
			}
			return 0;
		}

		/// <summary>Writes a file, asking the callback for it block by block until it gives an empty one.</summary>
		public static int WriteFile(IntPtr fs, string path, FileDataCallback callback)
		{
			FileSystem system = Target<FileSystem>(fs);
			string local = system == null ? null : Local(system.Phone, path);
			if (local == null || !Directory.Exists(Path.GetDirectoryName(local)))
				return -1;
			byte[] block = new byte[BlockSize];
			IntPtr buffer = Marshal.AllocHGlobal(BlockSize);
			try {
				using (FileStream file = File.Create(local)) {
					while (true) {
						int last = 0, length = 0;
						if (callback(WriteBlock, ref last, BlockSize, ref length, buffer) != 0)
							return -1;
						if (length <= 0)
							return 0;
						Marshal.Copy(buffer, block, 0, length);
						file.Write(block, 0, length);
					}
				}
			} finally {
				Marshal.FreeHGlobal(buffer);
			}
		}

		/// <summary>Opens the contacts (1), text messages (4) or multimedia messages (5) of the phone with this serial number.</summary>
		public static int OpenContent(string device, int target, out IntPtr content)
		{
			content = IntPtr.Zero;
			string phone = DeviceBus.Find(device);
			if (phone == null || (target != Contacts && target != TextMessages && target != MultimediaMessages))
				return -1;
			var opened = new Content { Phone = phone, Target = target };
			Load(opened);
			content = Handle(opened);
			return 0;
		}

		public static int CloseContent(IntPtr content)
		{
			if (content != IntPtr.Zero)
				Release((Content)GCHandle.FromIntPtr(content).Target);
			return Free(content);
		}

		/// <summary>The number of items.</summary>
		public static int CountItems(IntPtr content, out int count)
		{
			count = 0;
			Content opened = Target<Content>(content);
			if (opened == null)
				return -1;
			count = opened.Target == Contacts ? opened.Contacts.Count : Messages(opened).Count;
			return 0;
		}

		/// <summary>The number and name of a message folder.</summary>
		public static int GetFolder(IntPtr content, int index, out int id, out string name)
		{
			id = 0;
			name = null;
			Content opened = Target<Content>(content);
			if (opened == null || opened.Target == Contacts || index < 0 || index >= opened.Messages.Threads.Length)
				return -1;
			id = opened.Messages.Threads[index].Id;
			name = opened.Messages.Threads[index].DisplayName;
			return 0;
		}

		/// <summary>A message, into an XAK (text) or a ZAK (multimedia), and its identity.</summary>
		public static int ReadMessage(IntPtr content, int index, out GBK id, IntPtr message)
		{
			id = default(GBK);
			Content opened = Target<Content>(content);
			List<KeyValuePair<MsgThreadRecord, MsgItemRecord>> messages = opened == null || opened.Target == Contacts ? null : Messages(opened);
			if (messages == null || index < 0 || index >= messages.Count)
				return -1;
			Release(opened);
			MsgItemRecord item = messages[index].Value;
			id = Identity(opened, messages[index].Key.Id, item.Id);
			IntPtr addresses = IntPtr.Zero;
			if (!string.IsNullOrEmpty(item.Number)) {
				addresses = Hold(opened, Marshal.AllocHGlobal(IntPtr.Size));
				Marshal.WriteIntPtr(addresses, Hold(opened, Marshal.StringToHGlobalAuto(item.Number)));
			}
			uint count = addresses == IntPtr.Zero ? 0u : 1u;
			int status = item.Read ? ReadStatus : UnreadStatus;
			string text = item.Content ?? string.Empty;
			if (opened.Target == TextMessages) {
				var sms = new XAK { Z = status | TextFormat, al = count, am = addresses, AB = text.Length * 2, ak = Hold(opened, Marshal.StringToHGlobalUni(text)), an = Time(item.Time) };
				Marshal.StructureToPtr(sms, message, false);
			} else {
				byte[] data = Encoding.UTF8.GetBytes(text);
				var mms = new ZAK { Z = status, ap = count, aq = addresses, AB = data.Length, at = Hold(opened, Marshal.AllocHGlobal(Math.Max(1, data.Length))), ar = Time(item.Time) };
				Marshal.Copy(data, 0, mms.at, data.Length);
				Marshal.StructureToPtr(mms, message, false);
			}
			return 0;
		}

		/// <summary>Writes a message from the computer into a folder, as the phone's own (read); gives its number.</summary>
		public static int WriteMessage(IntPtr content, int folder, string number, string text, out int id)
		{
			id = 0;
			Content opened = Target<Content>(content);
			MsgThreadRecord thread = opened == null || opened.Target == Contacts ? null : Array.Find(opened.Messages.Threads, t => t.Id == folder);
			if (thread == null)
				return -1;
			foreach (MsgThreadRecord other in opened.Messages.Threads)
				foreach (MsgItemRecord item in other.Items ?? new MsgItemRecord[0])
					id = Math.Max(id, item.Id);
			id++;
			var written = new MsgItemRecord { Id = id, Number = number, Content = text, SmsType = opened.Target == TextMessages ? SOH.Sms : SOH.Mms, Time = DateTime.Now, Read = true, ThreadId = folder };
			thread.Items = Append(thread.Items, written);
			thread.MessageCount = thread.Items.Length;
			return Changed(opened);
		}

		/// <summary>A contact, as the XML of its record, and its identity.</summary>
		public static int ReadContact(IntPtr content, int index, out GBK id, out DataBuffer data)
		{
			id = default(GBK);
			data = default(DataBuffer);
			Content opened = Target<Content>(content);
			if (opened == null || opened.Target != Contacts || index < 0 || index >= opened.Contacts.Count)
				return -1;
			Release(opened);
			var xml = new MemoryStream();
			ContactItem.Serialize(xml, opened.Contacts[index]);
			byte[] bytes = xml.ToArray();
			id = Identity(opened, 0, opened.Contacts[index].Id);
			data.Size = Marshal.SizeOf(typeof(DataBuffer));
			data.Length = bytes.Length;
			data.Data = Hold(opened, Marshal.AllocHGlobal(bytes.Length));
			Marshal.Copy(bytes, 0, data.Data, bytes.Length);
			return 0;
		}

		/// <summary>Writes a contact (the XML of its record) in place of the one with its number, or as a new one (number 0); gives its number.</summary>
		public static int WriteContact(IntPtr content, int id, DataBuffer data, out int written)
		{
			written = 0;
			Content opened = Target<Content>(content);
			if (opened == null || opened.Target != Contacts)
				return -1;
			byte[] bytes = new byte[data.Length];
			Marshal.Copy(data.Data, bytes, 0, data.Length);
			var record = (ContactRecord)ContactItem.Deserialize(new MemoryStream(bytes));
			int index = opened.Contacts.FindIndex(c => c.Id == id);
			if (id != 0 && index < 0)
				return -1;
			if (index < 0) {
				foreach (ContactRecord contact in opened.Contacts)
					written = Math.Max(written, contact.Id);
				record.Id = ++written;
				opened.Contacts.Add(record);
			} else {
				record.Id = written = id;
				opened.Contacts[index] = record;
			}
			return Changed(opened);
		}

		/// <summary>Removes the contact with this number.</summary>
		public static int DeleteItem(IntPtr content, int id)
		{
			Content opened = Target<Content>(content);
			if (opened == null || opened.Target != Contacts || opened.Contacts.RemoveAll(c => c.Id == id) == 0)
				return -1;
			return Changed(opened);
		}

		/// <summary>Begins a batch: the writes are kept until it is committed, and dropped when it ends without.</summary>
		public static int BeginOperations(IntPtr content)
		{
			Content opened = Target<Content>(content);
			if (opened == null)
				return -1;
			opened.Batch = true;
			return 0;
		}

		public static int CommitOperations(IntPtr content)
		{
			Content opened = Target<Content>(content);
			if (opened == null)
				return -1;
			opened.Batch = false;
			return opened.Pending ? Changed(opened) : 0;
		}

		public static int EndOperations(IntPtr content)
		{
			Content opened = Target<Content>(content);
			if (opened == null)
				return -1;
			opened.Batch = opened.Pending = false;
			Load(opened);
			return 0;
		}

		static int Next(IntPtr find, IntPtr info, bool folder)
		{
			Search search = Target<Search>(find);
			Queue<string> queue = search == null ? null : (folder ? search.Folders : search.Files);
			if (queue == null || queue.Count == 0)
				return -1;
			string local = queue.Dequeue();
			string name = Path.GetFileName(local);
			string[] volume = search.System.Volumes.Find(v => local == VolumeFolder(search.System, v) || local.StartsWith(VolumeFolder(search.System, v) + Path.DirectorySeparatorChar));
			var entry = new XBK {
				I = name,
				AB = volume == null ? string.Empty : volume[0],
				Z = search.Path.EndsWith("\\") ? search.Path + name : search.Path + "\\" + name,
				BB = folder ? 0L : new FileInfo(local).Length,
				// Bit 1: readable, bit 2: writable.
				CB = 1 | ((File.GetAttributes(local) & FileAttributes.ReadOnly) == 0 ? 2 : 0),
				DB = Time(File.GetLastWriteTime(local)),
			};
			Marshal.StructureToPtr(entry, info, false);
			return 0;
		}

		static string Local(string phone, string path)
		{
			string local = Path.Combine(phone, "files");
			foreach (string part in path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
				local = Path.Combine(local, part);
			return local;
		}

		static string VolumeFolder(FileSystem system, string[] volume)
		{
			return Path.Combine(Path.Combine(system.Phone, "files"), volume[1].Replace('/', Path.DirectorySeparatorChar));
		}

		static DeviceTime Time(DateTime time)
		{
			return new DeviceTime {
				Size = Marshal.SizeOf(typeof(DeviceTime)),
				Year = (ushort)time.Year, Month = (byte)time.Month, Day = (byte)time.Day,
				Hour = (byte)time.Hour, Minute = (byte)time.Minute, Second = (byte)time.Second, Milliseconds = time.Millisecond,
			};
		}

		static List<KeyValuePair<MsgThreadRecord, MsgItemRecord>> Messages(Content opened)
		{
			var messages = new List<KeyValuePair<MsgThreadRecord, MsgItemRecord>>();
			SOH kind = opened.Target == TextMessages ? SOH.Sms : SOH.Mms;
			foreach (MsgThreadRecord folder in opened.Messages.Threads)
				foreach (MsgItemRecord item in folder.Items ?? new MsgItemRecord[0])
					if (item.SmsType == kind)
						messages.Add(new KeyValuePair<MsgThreadRecord, MsgItemRecord>(folder, item));
			return messages;
		}

		static GBK Identity(Content opened, int folder, int item)
		{
			var id = new GBK { Z = folder, AB = item, BB = sizeof(int), bn = Hold(opened, Marshal.AllocHGlobal(sizeof(int))) };
			Marshal.WriteInt32(id.bn, item);
			return id;
		}

		static T[] Append<T>(T[] items, T item)
		{
			var all = new List<T>(items ?? new T[0]);
			all.Add(item);
			return all.ToArray();
		}

		static void Load(Content opened)
		{
			string file = Path.Combine(opened.Phone, opened.Target == Contacts ? "contacts.xml" : "messages.xml");
			if (opened.Target == Contacts) {
				ContactContent contacts = File.Exists(file) ? (ContactContent)Read(ContactFile, file) : new ContactContent();
				opened.Contacts = new List<ContactRecord>(contacts.Contacts ?? new ContactRecord[0]);
			} else {
				opened.Messages = File.Exists(file) ? (MessageContent)Read(MessageFile, file) : new MessageContent();
				if (opened.Messages.Threads == null)
					opened.Messages.Threads = new MsgThreadRecord[0];
			}
		}

		/// <summary>Saves the written content, unless a batch keeps it.</summary>
		static int Changed(Content opened)
		{
			opened.Pending = opened.Batch;
			if (opened.Batch)
				return 0;
			if (opened.Target == Contacts)
				Write(ContactFile, Path.Combine(opened.Phone, "contacts.xml"), new ContactContent { Contacts = opened.Contacts.ToArray() });
			else
				Write(MessageFile, Path.Combine(opened.Phone, "messages.xml"), opened.Messages);
			return 0;
		}

		static object Read(XmlSerializer serializer, string file)
		{
			using (FileStream stream = File.OpenRead(file))
				return serializer.Deserialize(stream);
		}

		static void Write(XmlSerializer serializer, string file, object content)
		{
			using (FileStream stream = File.Create(file))
				serializer.Serialize(stream, content);
		}

		static IntPtr Hold(Content opened, IntPtr memory)
		{
			opened.Held.Add(memory);
			return memory;
		}

		static void Release(Content opened)
		{
			foreach (IntPtr memory in opened.Held)
				Marshal.FreeHGlobal(memory);
			opened.Held.Clear();
		}

		static IntPtr Handle(object target)
		{
			return GCHandle.ToIntPtr(GCHandle.Alloc(target));
		}

		static T Target<T>(IntPtr handle) where T : Session
		{
			T session = handle == IntPtr.Zero ? null : GCHandle.FromIntPtr(handle).Target as T;
			return session != null && Directory.Exists(session.Phone) ? session : null;
		}

		static int Free(IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return -1;
			GCHandle.FromIntPtr(handle).Free();
			return 0;
		}
	}
}
