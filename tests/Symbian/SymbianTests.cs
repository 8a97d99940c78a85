using System;
using System.Collections;
using System.IO;
using System.Linq;
using A;
using Tests.DeviceBases;
using Tests.Program;
using Xunit;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace Tests.Symbian
{
	/// <summary>
	/// 011_A's Symbian phone as the device manager makes it of a phone folder: its contacts,
	/// groups, accounts and labels, conversations and a message sent, pictures, documents, volumes
	/// and counters; then the rules they rest on.
	/// </summary>
	[Collection(DeviceTests.Collection)]
	public class SymbianTests
	{
		private static T[] All<T>(IEnumerable items)
		{
			return items.Cast<T>().ToArray();
		}

		[Fact]
		public void A_Symbian_phone_becomes_its_device_and_loads_its_contacts()
		{
			using (var phone = new SymbianPhone())
			{
				XDK book = (XDK)phone.Device.ZB;
				Assert.Equal(UFE.Symbian, phone.Device.NC.DR);
				Assert.True(book.KB(null, null).FE());
				Assert.Equal(RJK.Recieved, book.SyncState);
				Assert.Equal(new[] { "Ann", "Bob", null }, All<FLH>(book.PO).Select(c => c.KF));
				Assert.Equal("Bob", book.PO.XE("+222").KF);
				FLH nameless = book.PO.UD(3);
				Assert.Equal(new[] { "33" }, All<ULH>(nameless.BG).Select(f => f.GE));
				Assert.True(nameless.ZF.Contains(1));
			}
		}

		[Fact]
		public void Contacts_changed_added_and_removed_are_saved_to_the_phone()
		{
			using (var phone = new SymbianPhone())
			{
				YDK contacts = ((XDK)phone.Device.ZB).PO;
				Assert.True(contacts.KB(null, null).FE());
				FLH bob = contacts.UD(2);
				bob.RT();
				bob.MF = "Brown";
				bob.BG.JB("34", "+2222");
				bob.TT();
				FLH cid = contacts.JB("Cid", null, "Cole");
				cid.AG.JB("258", "cid@example.org");
				contacts.RemoveAt(2);

				Assert.True(contacts.LB(null, null, null).FE());
				ContactRecord[] saved = phone.Load<ContactContent>("contacts.xml").Contacts;
				Assert.Equal(new[] { 1, 2, 4 }, saved.Select(c => c.Id));
				Assert.Equal("Brown", saved[1].FamilyName);
				Assert.Equal(new[] { "+222", "+2222" }, saved[1].PhoneNumbers.Select(p => p.Value));
				Assert.Equal("cid@example.org", saved[2].Emails.Single().Value);
				// A new contact takes the number the phone gives it.
				Assert.Equal(4, cid.WC);
				Assert.Equal(RJK.Recieved, contacts.SyncState);
			}
		}

		[Fact]
		public void A_refresh_of_the_contacts_clears_them_from_the_phone()
		{
			using (var phone = new SymbianPhone())
			{
				XDK book = (XDK)phone.Device.ZB;
				// The refresh succeeds by the save's outcome, though DN then resets the list's state.
				Assert.True(book.BB(ZMH.FromGlobal, null, null).FE());
				Assert.Empty(phone.Load<ContactContent>("contacts.xml").Contacts);
				Assert.Empty(book.PO);
			}
		}

		[Fact]
		public void Groups_are_kept_in_memory_accounts_are_none_and_labels_come_from_the_table()
		{
			using (var phone = new SymbianPhone())
			{
				XDK book = (XDK)phone.Device.ZB;
				QLH friends = book.ZF.JB("Friends");
				Assert.Same(friends, book.ZF.UD("FRIENDS"));
				Assert.Same(friends, book.ZF.UD(friends.WC));
				Assert.Equal(0, book.WQ.Count);
				Assert.Throws<NotSupportedException>(() => book.WQ.JB());
				Assert.Equal("#1561", book.XQ.UD(33, ALH.Phone).GE);
				Assert.Equal(3, book.XQ.QH(ALH.Email).Length);
			}
		}

		[Fact]
		public void Text_messages_load_as_conversations_by_number_newest_first()
		{
			using (var phone = new SymbianPhone())
			{
				QFK conversations = (QFK)phone.Device.NB.ET;
				Assert.True(conversations.KB(null, null).FE());
				WFK[] threads = All<WFK>(conversations);
				// Each address read off the phone ends with the marker #4610.
				Assert.Equal(new[] { "+111#4610", "+222#4610" }, threads.Select(t => t.SN));
				Assert.Equal(new[] { "Hello", "Again" }, All<UFK>(threads[0].IT).Select(m => m.UN));
				Assert.Equal(2, threads[0].DO);
				Assert.Equal(1, threads[0].EO);
				Assert.Equal("Again", threads[0].FO);
				Assert.Equal(SymbianPhone.Day.AddHours(3), threads[0].WN);
				Assert.Equal(3, phone.Device.NB.TM);
			}
		}

		[Fact]
		public void A_conversation_loads_its_picture_messages_by_its_number()
		{
			using (var phone = new SymbianPhone())
			{
				QFK conversations = (QFK)phone.Device.NB.ET;
				Assert.True(conversations.KB(null, null).FE());
				WFK bob = conversations.UD(new[] { "+222#4610" });
				Assert.True(bob.IT.KB(null, null).FE());
				UFK look = All<UFK>(bob.IT).Single();
				Assert.Equal(SOH.Mms, look.VN);
				Assert.Equal(1, bob.DO);
			}
		}

		[Fact]
		public void A_message_sent_is_written_into_the_phones_outgoing_folder()
		{
			using (var phone = new SymbianPhone())
			{
				XFK store = (XFK)phone.Device.NB;
				MMK sending;
				UFK sent = (UFK)store.PM("+999", "On my way", SOH.Sms, null, out sending);
				Assert.True(sending.FE());
				Assert.Equal(WOH.Archive, sent.XN);
				MsgItemRecord written = phone.Load<MessageContent>("messages.xml").Threads[1].Items.Single();
				Assert.Equal(new object[] { "+999", "On my way", SOH.Sms, 5 }, new object[] { written.Number, written.Content, written.SmsType, written.Id });
				Assert.Equal(5, sent.EZ);
				Assert.Null(store.PM(string.Empty, "Nothing", SOH.Sms, null, out sending));
				Assert.Null(sending);
			}
		}

		[Fact]
		public void Pictures_load_as_albums_of_their_folders_and_read_from_the_phone()
		{
			using (var phone = new SymbianPhone())
			{
				CFK pictures = (CFK)phone.Device.OB;
				Assert.True(pictures.KB(null, null).FE());
				Assert.Equal(3, pictures.YL);
				FFK[] albums = All<FFK>(pictures.PS).Where(a => a.IT.Count > 0).ToArray();
				Assert.Equal(new[] { @"#4224\C:\Images\Holiday", @"#4224\C:\Images\Work" }, albums.Select(a => a.NC));
				IFK picture = All<IFK>(albums[0].IT).First();
				Assert.Equal(new object[] { "a", "#4498", 10L }, new object[] { picture.GC, picture.LC, picture.SC });
				byte[] bytes = File.ReadAllBytes(phone.PathOf("#4224/C:/Images/Holiday/a.#4498"));
				var copy = new Target();
				Assert.True(picture.EC(copy, null, null).FE());
				Assert.Equal(bytes, copy.Bytes);
				using (var read = new MemoryStream())
				{
					picture.FC(PUK.Read, FileOptions.None).CopyTo(read);
					Assert.Equal(bytes, read.ToArray());
				}
			}
		}

		[Fact]
		public void Documents_load_into_the_folders_that_hold_them()
		{
			using (var phone = new SymbianPhone())
			{
				DGK documents = (DGK)phone.Device.QB;
				Assert.True(documents.KB(null, null).FE());
				Assert.Equal(2, documents.PK);
				SymbianAlbum folder = All<SymbianAlbum>(documents.PS).Single(f => f.IT.Count > 0);
				Assert.Equal(@"#4224\E:\Docs", folder.NC);
				Assert.Equal(new[] { "letter", "report" }, All<SymbianAlbumItem>(folder.IT).Select(d => d.GC));
			}
		}

		[Fact]
		public void Storage_volumes_give_their_sizes_and_roots()
		{
			using (var phone = new SymbianPhone())
			{
				AGK storage = (AGK)phone.Device.YB;
				Assert.True(storage.KB(null, null).FE());
				// C: holds 65 bytes, E: 150.
				Assert.Equal(new[] { 1000L, 935L, 65L }, new[] { storage.VC.I, storage.VC.Z, ((BGK)storage.VC).AB });
				Assert.Equal(new[] { 2000L, 1850L }, new[] { storage.XO.I, storage.XO.Z });
				Assert.Equal("#4224C:#4106", storage.VC.CB);
				Assert.Equal("#4224E:#4106", storage.XO.CB);
			}
		}

		[Fact]
		public void Counters_count_contacts_messages_and_files_by_kind()
		{
			using (var phone = new SymbianPhone())
			{
				YFK counters = (YFK)phone.Device.XB;
				Assert.True(counters.KB(null, null).FE());
				Assert.Equal(new[] { 3, 3, 1 }, new[] { counters.PO.Z, counters.QO.Z, counters.RO.Z });
				Assert.Equal(new[] { 3, 1, 2 }, new[] { counters.TO.Z, counters.KL.Z, counters.UO.Z });
				Assert.Equal(new[] { 60L, 60L, 90L }, new[] { counters.TO.I, counters.KL.I, counters.UO.I });
				// A second count gives the same sizes, not their sum.
				Assert.True(counters.KB(null, null).FE());
				Assert.Equal(new[] { 60L, 60L, 90L }, new[] { counters.TO.I, counters.KL.I, counters.UO.I });
			}
		}

		[Fact]
		public void Field_labels_match_code_and_category_exactly_and_list_by_category_bits()
		{
			QDK labels = new QDK();
			Assert.Equal(258, labels.UD("258", ALH.Email).WC);
			Assert.Null(labels.UD("home", ALH.Email));
			Assert.Null(labels.UD(33, ALH.Phone | ALH.Email));
			Assert.Equal(6, labels.QH(ALH.Email | ALH.Address).Length);
			Assert.Equal("#1561", labels.GZ(33, ALH.Phone));
			Assert.Equal(string.Empty, labels.GZ(33, ALH.Email));
		}

		[Fact]
		public void Messages_read_off_the_phone_keep_their_status_and_folder_and_a_numberless_one_goes_to_conversation_0()
		{
			using (var phone = new SymbianPhone())
			{
				MessageContent messages = phone.Load<MessageContent>("messages.xml");
				messages.Threads[0].Items = messages.Threads[0].Items.Concat(new[] { new MsgItemRecord { Id = 9, Content = "Anonymous", SmsType = SOH.Sms, Time = SymbianPhone.Day } }).ToArray();
				using (FileStream file = File.Create(Path.Combine(phone.Folder, "messages.xml")))
					new System.Xml.Serialization.XmlSerializer(typeof(MessageContent)).Serialize(file, messages);

				QFK conversations = (QFK)phone.Device.NB.ET;
				Assert.True(conversations.KB(null, null).FE());
				UFK[] ann = All<UFK>(conversations.UD(new[] { "+111#4610" }).IT);
				Assert.Equal(new[] { false, true }, ann.Select(m => m.BO));
				// The folder of number 1 marks its messages EmailMessage (UFK.GZ).
				Assert.All(ann, m => Assert.Equal(WOH.EmailMessage, m.XN));
				Assert.Equal("Anonymous", All<UFK>(conversations.UD(0).IT).Single().UN);
			}
		}

		[Fact]
		public void Pictures_in_marked_folders_share_one_album_and_empty_or_other_files_are_left_out()
		{
			using (var phone = new SymbianPhone())
			{
				phone.Put("#4224/C:/#4444/d.#4498", 5);
				phone.Put("#4224/E:/x#4475/e.#4521", 5);
				phone.Put("#4224/E:/x#4475/empty.#4498", 0);
				phone.Put("#4224/E:/Old#4425/f.#4498", 5);
				CFK pictures = (CFK)phone.Device.OB;
				Assert.True(pictures.KB(null, null).FE());
				FFK shared = All<FFK>(pictures.PS).Single(a => a.Category == QJH.I);
				Assert.Equal(new[] { "d", "e" }, All<IFK>(shared.IT).Select(p => p.GC));
				// Made of a title and a path, the shared album keeps the number 0.
				Assert.Equal(0, shared.WC);
				// A folder ending in #4425 is an album of its own, numbered 4.
				FFK old = All<FFK>(pictures.PS).Single(a => a.Category == QJH.None);
				Assert.Equal(4, old.WC);
				Assert.Equal(6, pictures.YL);
			}
		}

		[Fact]
		public void The_address_book_loads_from_the_phone_only_when_asked_and_fails_without_it()
		{
			using (var phone = new SymbianPhone())
			{
				XDK book = (XDK)phone.Device.ZB;
				Assert.True(book.BB(ZMH.FromLocal, null, null).FE());
				Assert.Empty(book.PO);
				Assert.True(book.BB(ZMH.FromRemote, null, null).FE());
				Assert.Equal(3, book.PO.Count);
				File.Delete(Path.Combine(phone.Folder, "contacts.xml"));
				// Loaded already: the phone is not read again.
				Assert.True(book.BB(ZMH.FromRemote, null, null).FE());
				Assert.Equal(3, book.PO.Count);

				phone.Bus.Unplug("n95");
				Assert.True(TestPlugIn.Until(() => !phone.Device.AC.BD));
				book.DN();
				Assert.False(book.KB(null, null).FE());
				Assert.Equal(RJK.None, book.PO.SyncState);
			}
		}
	}
}
