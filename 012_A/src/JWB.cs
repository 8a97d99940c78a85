using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using WUL.BlackBerryBackup;
using WUL.Tar;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace A
{
	/// <summary>
	/// A BlackBerry 10 phone's backup file (BackupMobileDevice's source; backup.tar in the phone's
	/// folder, which Open makes a device of): a tar archive, read whole with the part's
	/// TarInputStream. Its records are XML files at its root, written with the serializer of the
	/// record classes: contacts.xml, groups.xml, accounts.xml, labels.xml, messages.xml,
	/// calllog.xml (008_A's records) and apps.xml (the app list, PXB[]). Its other files:
	/// media/FOLDER/FILE are the phone's media folders, files/APP/FILE an app's files,
	/// packages/FILE the app packages; a message attachment's Path names its file in the archive.
	/// They are put in a folder beside the backup file, named after it (backup/), made anew each
	/// time the backup is read. The phone the backup is of (name MB, serial I, maker and model) is
	/// the folder's descriptor. FB tells whether the archive was read: a damaged one (a header that
	/// does not check, an entry cut short) is not, and nothing is loaded from it. The obfuscator
	/// gave the serial, the app list's load and its two lists one name, I; here the load and the
	/// lists have their own.
	/// </summary>
	internal class JWB : IRecordSource
	{
		/// <summary>Each kind of record, the file that holds them, and that file's root element.</summary>
		private static readonly Dictionary<Type, KeyValuePair<string, Type>> Records = new Dictionary<Type, KeyValuePair<string, Type>>
		{
			{ typeof(ContactRecord), new KeyValuePair<string, Type>("contacts.xml", typeof(ContactContent)) },
			{ typeof(ContactGroupRecord), new KeyValuePair<string, Type>("groups.xml", typeof(GroupContent)) },
			{ typeof(ContactAccountRecord), new KeyValuePair<string, Type>("accounts.xml", typeof(AccountContent)) },
			{ typeof(ContactPropertyLabelRecord), new KeyValuePair<string, Type>("labels.xml", typeof(LabelContent)) },
			{ typeof(MsgThreadRecord), new KeyValuePair<string, Type>("messages.xml", typeof(MessageContent)) },
			{ typeof(CalllogRecord), new KeyValuePair<string, Type>("calllog.xml", typeof(CalllogContent)) },
			{ typeof(PXB), new KeyValuePair<string, Type>("apps.xml", typeof(PXB[])) },
		};

		private readonly string path;
		private readonly FFE phone;
		private readonly string folder;
		private readonly Dictionary<string, byte[]> records = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		private readonly List<string> files = new List<string>();
		private readonly bool valid;
		private PXB[] applications = new PXB[0];
		private SXB[] updateMethods = new SXB[0];

		/// <summary>The name of the backup file in a phone folder.</summary>
		public const string BackupFile = "backup.tar";

		/// <summary>
		/// The plug-in's entry (DeviceManager.Entries): the backup device of a phone folder that
		/// holds a backup file, or null when it holds none.
		/// </summary>
		internal static LMH Open(DGE phone)
		{
			string file = Path.Combine(phone.WC, BackupFile);
			return File.Exists(file) ? new BackupMobileDevice(new JWB(file, phone)) : null;
		}

		/// <summary>Reads the backup file at path, of the phone that descriptor tells of.</summary>
		public JWB(string path, FFE phone)
		{
			this.path = path;
			this.phone = phone;
			this.folder = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), Path.GetFileNameWithoutExtension(path));
			try
			{
				if (Directory.Exists(this.folder))
				{
					Directory.Delete(this.folder, true);
				}
				using (TarInputStream tar = new TarInputStream(File.OpenRead(path)))
				{
					TWB entry;
					while ((entry = tar.GetNextEntry()) != null)
					{
						if (entry.IsDirectory)
						{
							continue;
						}
						if (entry.Name.IndexOf('/') < 0 && entry.Name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
						{
							MemoryStream data = new MemoryStream();
							tar.CopyEntryContents(data);
							this.records[entry.Name] = data.ToArray();
							continue;
						}
						string file = this.GetFile(entry.Name);
						Directory.CreateDirectory(Path.GetDirectoryName(file));
						using (FileStream output = File.Create(file))
						{
							tar.CopyEntryContents(output);
						}
						File.SetLastWriteTimeUtc(file, entry.TarHeader.ModTime);
						this.files.Add(entry.Name);
					}
				}
				this.valid = true;
			}
			catch (TarException e)
			{
				Console.WriteLine("> The backup {0} is damaged: {1}", path, e.Message);
			}
			catch (IOException e)
			{
				Console.WriteLine("> The backup {0} cannot be read: {1}", path, e.Message);
			}
		}

		/// <summary>How the backup file is read: a tar archive, read whole.</summary>
		public KWB ReadKind
		{
			get { return KWB.I; }
		}

		/// <summary>The version of the phone's system; the descriptor does not tell it.</summary>
		public string KB
		{
			get { return string.Empty; }
		}

		/// <summary>The name of the phone.</summary>
		public string MB
		{
			get { return this.phone.IC; }
		}

		/// <summary>The serial number of the phone.</summary>
		public string I
		{
			get { return this.phone.GU; }
		}

		public string Manufacturer
		{
			get { return this.phone.LU; }
		}

		public string Model
		{
			get { return this.phone.MU; }
		}

		/// <summary>Whether the archive was read.</summary>
		public bool FB
		{
			get { return this.valid; }
		}

		/// <summary>The backup file.</summary>
		public string FileName
		{
			get { return this.path; }
		}

		/// <summary>The folder the backup's files are put in.</summary>
		public string Folder
		{
			get { return this.folder; }
		}

		/// <summary>The names in the archive of the backup's files, in their order there.</summary>
		public IEnumerable<string> Files
		{
			get { return this.files; }
		}

		/// <summary>Where a file of the archive, named as there, is put.</summary>
		public string GetFile(string name)
		{
			return Path.Combine(this.folder, name.Replace('/', Path.DirectorySeparatorChar));
		}

		/// <summary>
		/// The records of a kind, read from their file; null when the backup holds no such file. A
		/// message attachment's Path becomes the file it names.
		/// </summary>
		public T[] XB<T>()
		{
			T[] found = Read<T>(name =>
			{
				byte[] data;
				return this.records.TryGetValue(name, out data) ? new MemoryStream(data) : null;
			});
			foreach (MsgThreadRecord thread in (found as MsgThreadRecord[]) ?? new MsgThreadRecord[0])
			{
				foreach (MsgItemRecord message in thread.Items ?? new MsgItemRecord[0])
				{
					foreach (SmsAttachmentRecord attachment in message.Attachments ?? new SmsAttachmentRecord[0])
					{
						if (!string.IsNullOrEmpty(attachment.Path))
						{
							attachment.Path = this.GetFile(attachment.Path);
						}
					}
				}
			}
			return found;
		}

		/// <summary>A backup is not written to.</summary>
		public bool Write<T>(T[] records)
		{
			return false;
		}

		/// <summary>
		/// The records of a kind from the file that holds them, as a phone keeps them (open gives that
		/// file by its name, or null when there is none): null without it.
		/// </summary>
		internal static T[] Read<T>(Func<string, Stream> open)
		{
			KeyValuePair<string, Type> file;
			Stream data;
			if (!Records.TryGetValue(typeof(T), out file) || (data = open(file.Key)) == null)
			{
				return null;
			}
			object content;
			using (data)
			{
				content = new XmlSerializer(file.Value).Deserialize(data);
			}
			T[] found = content as T[];
			if (found == null)
			{
				foreach (FieldInfo field in file.Value.GetFields())
				{
					if (field.FieldType == typeof(T[]))
					{
						found = (T[])field.GetValue(content);
					}
				}
			}
			return found;
		}

		/// <summary>
		/// Writes the records of a kind as the file that holds them (create gives that file by its
		/// name, emptied), in its root element; false for a kind no file holds.
		/// </summary>
		internal static bool Write<T>(T[] records, Func<string, Stream> create)
		{
			KeyValuePair<string, Type> file;
			if (!Records.TryGetValue(typeof(T), out file))
			{
				return false;
			}
			object content = records;
			if (file.Value != typeof(T[]))
			{
				content = Activator.CreateInstance(file.Value);
				foreach (FieldInfo field in file.Value.GetFields())
				{
					if (field.FieldType == typeof(T[]))
					{
						field.SetValue(content, records);
					}
				}
			}
			using (Stream data = create(file.Key))
			{
				new XmlSerializer(file.Value).Serialize(data, content);
			}
			return true;
		}

		/// <summary>Reads the app list: its applications and their update methods.</summary>
		public void Load()
		{
			PXB[] found = this.XB<PXB>() ?? new PXB[0];
			List<SXB> methods = new List<SXB>();
			foreach (PXB application in found)
			{
				methods.AddRange(application.UpdateMethods ?? new SXB[0]);
			}
			this.applications = found;
			this.updateMethods = methods.ToArray();
		}

		public PXB[] Applications
		{
			get { return this.applications; }
		}

		public SXB[] UpdateMethods
		{
			get { return this.updateMethods; }
		}
	}
}
