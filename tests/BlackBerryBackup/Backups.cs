using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using A;
using WUL.Tar;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace Tests.BlackBerryBackup
{
	/// <summary>
	/// Backups for the tests, written as a user would make one: the records with their serializer
	/// and the files, into a tar with 012_A's TarOutputStream.
	/// </summary>
	internal static class Backups
	{
		public static readonly byte[] Picture = { 1, 2, 3 };

		public static void Write(string file, IDictionary<string, byte[]> entries)
		{
			using (var tar = new TarOutputStream(File.Create(file))) {
				foreach (KeyValuePair<string, byte[]> entry in entries) {
					TWB header = TWB.CreateTarEntry(entry.Key);
					header.Size = entry.Value.Length;
					tar.PutNextEntry(header);
					tar.Write(entry.Value, 0, entry.Value.Length);
					tar.CloseEntry();
				}
			}
		}

		public static byte[] Xml<T>(T content)
		{
			var data = new MemoryStream();
			new XmlSerializer(typeof(T)).Serialize(data, content);
			return data.ToArray();
		}

		private static ContactRecord.NormalPropertyRecord Text(string label, string value)
		{
			return new ContactRecord.NormalPropertyRecord { Name = label, Value = value };
		}

		private static MsgItemRecord Message(int id, string number, string content, params SmsAttachmentRecord[] attachments)
		{
			return new MsgItemRecord { Id = id, Number = number, Content = content, Time = new DateTime(2024, 5, 1, 10, id, 0), Attachments = attachments };
		}

		/// <summary>
		/// Three contacts (Ann with two phone numbers, in the group Friends of her account), two
		/// message threads (the first with a picture attached), two photos, an app list of two apps.
		/// </summary>
		public static Dictionary<string, byte[]> Sample()
		{
			var contacts = new ContactContent { Contacts = new[] {
				new ContactRecord { Id = 1, GivenName = "Ann", FamilyName = "Lee", FullName = "Ann Lee", AccountType = "bb", AccountName = "ann@example.org",
					PhoneNumbers = new[] { Text("1", "+1 555 010 0001"), Text("2", "555-010-0002") },
					Groups = new[] { new ContactRecord.GroupPropertyRecord { GroupId = 10 } },
					Addresses = new[] { new ContactRecord.AddressPropertyRecord { Name = "1", Street = "1 Main St", City = "Springfield" } } },
				new ContactRecord { Id = 2, GivenName = "Bob", FullName = "Bob", PhoneNumbers = new[] { Text("1", "5550100003") } },
				new ContactRecord { Id = 3, GivenName = "Cid", FullName = "Cid", Emails = new[] { Text("1", "cid@example.org") } },
			} };
			var groups = new GroupContent { Groups = new[] { new ContactGroupRecord { Id = 10, Name = "Friends", AccountType = "bb", AccountName = "ann@example.org" } } };
			var accounts = new AccountContent { Accounts = new[] { new ContactAccountRecord { Name = "ann@example.org", Type = "bb", CanAdd = true } } };
			var picture = new SmsAttachmentRecord { Id = 1, Title = "pic", FileName = "pic.jpg", Path = "attachments/pic.jpg", MimeType = "image/jpeg", MediaType = ZALRELIN.Device.MediaType.Picture, Size = Picture.Length };
			var messages = new MessageContent { Threads = new[] {
				new MsgThreadRecord { Id = 1, Numbers = new[] { "5550100001" }, Snippet = "See this", Items = new[] { Message(1, "5550100001", "Hi"), Message(2, "5550100001", "See this", picture) } },
				new MsgThreadRecord { Id = 2, Numbers = new[] { "5550100003" }, Items = new[] { Message(3, "5550100003", "Hello Bob") } },
			} };
			var apps = new[] {
				new PXB { Id = 1, Key = "maps", Name = "Maps", Version = "1.0", UpdateMethods = new[] { new SXB { Application = "maps", Group = 1, Created = new DateTime(2024, 1, 1), Modified = new DateTime(2024, 2, 1) } } },
				new PXB { Id = 2, Key = "mail", Name = "Mail", Version = "2.1" },
			};
			return new Dictionary<string, byte[]> {
				{ "contacts.xml", Xml(contacts) },
				{ "groups.xml", Xml(groups) },
				{ "accounts.xml", Xml(accounts) },
				{ "messages.xml", Xml(messages) },
				{ "apps.xml", Xml(apps) },
				{ "attachments/pic.jpg", Picture },
				{ "media/camera/IMG_0001.jpg", new byte[] { 4, 5 } },
				{ "media/camera/IMG_0002.jpg", new byte[] { 6, 7, 8 } },
			};
		}
	}
}
