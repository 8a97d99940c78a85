using System;
using System.Collections;
using System.Collections.Generic;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace A
{
	/// <summary>
	/// A contact over its record, 008_A's ContactRecord: the one reading of the record that the
	/// plug-ins whose phones keep it share (002_A's QYK, 011_A's ODK, 012_A's XYB, which 008_A's
	/// contact manager lists too). KF, LF and MF are the given, middle and family names, as the
	/// contact lists' JB(first, middle, last) set them; NF the full name, or while there is none those
	/// three joined by spaces; IF and JF its account's type and name, as ETI gives them; then the
	/// record's texts in its order: PF the formal name, QF the picture, RF the picture's name, SF the
	/// ring tone, TF prefix, UF suffix, VF, WF and XF the given, family and middle names'
	/// pronunciations. YF and BD have no place in the record and stay with the contact. Its fields
	/// are lists over the record's arrays, read anew at each use: phones BG, other numbers JG (SIP
	/// addresses), e-mails AG, messengers FG, web addresses CG, dates IG, postal addresses DG,
	/// workplaces EG, notes GG, memos HG (the nicknames) and group memberships ZF. A field added goes
	/// into its array and marks the contact changed; a field's edit is its contact's (RT ... TT). How
	/// a contact is saved is its plug-in's (LB).
	/// </summary>
	internal abstract class RecordContact : VVD<ContactRecord>, FLH, YJK
	{
		private readonly VKH owner;
		private string yf;
		private string bd;

		protected RecordContact(VKH owner, ContactRecord record)
			: base(record)
		{
			this.owner = owner;
		}

		/// <summary>The address book the contact is in: a membership's name is that of its group there.</summary>
		public VKH Owner
		{
			get { return this.owner; }
		}

		public abstract MMK LB(DKK callback, object state);

		public int WC { get { return this.AQ.Id; } set { this.AQ.Id = value; } }

		public string IF { get { return this.AQ.AccountType; } set { this.AQ.AccountType = value; } }

		public string JF { get { return this.AQ.AccountName; } set { this.AQ.AccountName = value; } }

		public string KF { get { return this.AQ.GivenName; } set { this.AQ.GivenName = value; } }

		public string LF { get { return this.AQ.MiddleName; } set { this.AQ.MiddleName = value; } }

		public string MF { get { return this.AQ.FamilyName; } set { this.AQ.FamilyName = value; } }

		public string NF
		{
			get
			{
				if (!string.IsNullOrEmpty(this.AQ.FullName))
				{
					return this.AQ.FullName;
				}
				return string.Join(" ", Array.FindAll(new string[] { this.KF, this.LF, this.MF }, part => !string.IsNullOrEmpty(part)));
			}
			set { this.AQ.FullName = value; }
		}

		public string PF { get { return this.AQ.FormalName; } set { this.AQ.FormalName = value; } }

		public byte[] QF { get { return this.AQ.PictureData; } set { this.AQ.PictureData = value; } }

		public string RF { get { return this.AQ.Picture; } set { this.AQ.Picture = value; } }

		public string SF { get { return this.AQ.RingTone; } set { this.AQ.RingTone = value; } }

		public string TF { get { return this.AQ.Prefix; } set { this.AQ.Prefix = value; } }

		public string UF { get { return this.AQ.Suffix; } set { this.AQ.Suffix = value; } }

		public string VF { get { return this.AQ.GivenPronunciation; } set { this.AQ.GivenPronunciation = value; } }

		public string WF { get { return this.AQ.FamilyPronunciation; } set { this.AQ.FamilyPronunciation = value; } }

		public string XF { get { return this.AQ.MiddlePronunciation; } set { this.AQ.MiddlePronunciation = value; } }

		public string YF { get { return this.yf; } set { this.yf = value; } }

		public string BD { get { return this.bd; } set { this.bd = value; } }

		public KLH BG { get { return new Fields<ContactRecord.NormalPropertyRecord>(this, () => this.AQ.PhoneNumbers, v => this.AQ.PhoneNumbers = v); } }

		public KLH JG { get { return new Fields<ContactRecord.NormalPropertyRecord>(this, () => this.AQ.Sips, v => this.AQ.Sips = v); } }

		public KLH AG { get { return new Fields<ContactRecord.NormalPropertyRecord>(this, () => this.AQ.Emails, v => this.AQ.Emails = v); } }

		public KLH FG { get { return new Fields<ContactRecord.IMAddressPropertyRecord>(this, () => this.AQ.IMAddresses, v => this.AQ.IMAddresses = v); } }

		public LLH CG { get { return new Fields<ContactRecord.NormalPropertyRecord>(this, () => this.AQ.Websites, v => this.AQ.Websites = v); } }

		public OLH IG { get { return new Fields<ContactRecord.DatePropertyRecord>(this, () => this.AQ.Dates, v => this.AQ.Dates = v); } }

		public PLH DG { get { return new Fields<ContactRecord.AddressPropertyRecord>(this, () => this.AQ.Addresses, v => this.AQ.Addresses = v); } }

		public NLH EG { get { return new Fields<ContactRecord.OrganizationPropertyRecord>(this, () => this.AQ.Organizations, v => this.AQ.Organizations = v); } }

		public MLH GG { get { return new Fields<ContactRecord.StringPropertyRecord>(this, () => this.AQ.Notes, v => this.AQ.Notes = v); } }

		public MLH HG { get { return new Fields<ContactRecord.StringPropertyRecord>(this, () => this.AQ.NickNames, v => this.AQ.NickNames = v); } }

		public TLH ZF { get { return new Fields<ContactRecord.GroupPropertyRecord>(this, () => this.AQ.Groups, v => this.AQ.Groups = v); } }

		/// <summary>
		/// One kind of the contact's fields, over the array of the record that holds them; JB adds a
		/// field, with its label key as its record's name. The fields enumerate as their item
		/// interfaces too.
		/// </summary>
		private sealed class Fields<T> : KLH, LLH, MLH, OLH, PLH, NLH, TLH, IEnumerable<XLH>, IEnumerable<WLH> where T : ContactRecord.PropertyRecord, new()
		{
			private readonly RecordContact contact;
			private readonly Func<T[]> get;
			private readonly Action<T[]> set;

			public Fields(RecordContact contact, Func<T[]> get, Action<T[]> set)
			{
				this.contact = contact;
				this.get = get;
				this.set = set;
			}

			private T[] Records
			{
				get { return this.get() ?? new T[0]; }
			}

			public int Count
			{
				get { return this.Records.Length; }
			}

			XLH KLH.this[int index]
			{
				get { return new Field(this.contact, this.Records[index]); }
			}

			private IEnumerable<Field> Items()
			{
				foreach (T record in this.Records)
				{
					yield return new Field(this.contact, record);
				}
			}

			public IEnumerator GetEnumerator()
			{
				return this.Items().GetEnumerator();
			}

			IEnumerator<XLH> IEnumerable<XLH>.GetEnumerator()
			{
				return this.Items().GetEnumerator();
			}

			IEnumerator<WLH> IEnumerable<WLH>.GetEnumerator()
			{
				return this.Items().GetEnumerator();
			}

			private Field Add(string label, Action<T> fill)
			{
				T record = new T();
				ContactRecord.NamedPropertyRecord named = record as ContactRecord.NamedPropertyRecord;
				if (named != null)
				{
					named.Name = label;
				}
				fill(record);
				List<T> records = new List<T>(this.Records);
				records.Add(record);
				this.set(records.ToArray());
				this.contact.XT();
				return new Field(this.contact, record);
			}

			public XLH JB(string label, string text)
			{
				return this.Add(label, r => ((ContactRecord.NormalPropertyRecord)(object)r).Value = text);
			}

			YLH LLH.JB(string label, string text)
			{
				return this.Add(label, r => ((ContactRecord.NormalPropertyRecord)(object)r).Value = text);
			}

			ZLH MLH.JB(string text)
			{
				return this.Add(null, r => ((ContactRecord.StringPropertyRecord)(object)r).Value = text);
			}

			VLH OLH.JB(string label, DateTime date)
			{
				return this.Add(label, r => ((ContactRecord.DatePropertyRecord)(object)r).Value = date);
			}

			AMH PLH.JB(string label)
			{
				return this.Add(label, r => { });
			}

			BMH NLH.JB(string label, string company, string title)
			{
				return this.Add(label, r =>
				{
					((ContactRecord.OrganizationPropertyRecord)(object)r).Company = company;
					((ContactRecord.OrganizationPropertyRecord)(object)r).Title = title;
				});
			}

			WLH TLH.JB(int group)
			{
				return this.Add(null, r => ((ContactRecord.GroupPropertyRecord)(object)r).GroupId = group);
			}

			public bool Contains(int group)
			{
				return Array.Exists(this.Records, r => ((ContactRecord.GroupPropertyRecord)(object)r).GroupId == group);
			}
		}

		/// <summary>
		/// One field of a contact over its record: a text (a number, an e-mail, a messenger, a web
		/// address: SG its text, TG its primary mark, UG its label's name), a date, a note, a postal
		/// address (VG the whole of it, ZG street, WG city, XG province, YG postal code, AH country, BH
		/// post box, CH the rest), a workplace (EH the company, GC the title, DH department, FH job,
		/// GH symbol, HH the company's pronunciation, IH the office) or a group membership (RG the
		/// group, GE its name in the contact's address book, null when there is none of that number);
		/// ULH.GE is its label key, the record's name.
		/// </summary>
		private sealed class Field : XLH, YLH, VLH, ZLH, AMH, BMH, WLH, ULH
		{
			private readonly RecordContact contact;
			private readonly ContactRecord.PropertyRecord record;

			public Field(RecordContact contact, ContactRecord.PropertyRecord record)
			{
				this.contact = contact;
				this.record = record;
			}

			private ContactRecord.NormalPropertyRecord Text { get { return (ContactRecord.NormalPropertyRecord)this.record; } }

			private ContactRecord.AddressPropertyRecord Address { get { return (ContactRecord.AddressPropertyRecord)this.record; } }

			private ContactRecord.OrganizationPropertyRecord Work { get { return (ContactRecord.OrganizationPropertyRecord)this.record; } }

			public YVD BU { get { return this.contact.BU; } }

			public void RT()
			{
				this.contact.RT();
			}

			public void TT()
			{
				this.contact.TT();
			}

			string ULH.GE { get { return ((ContactRecord.NamedPropertyRecord)this.record).Name; } set { ((ContactRecord.NamedPropertyRecord)this.record).Name = value; } }

			string XLH.SG { get { return this.Text.Value; } }

			string YLH.SG { get { return this.Text.Value; } }

			DateTime VLH.SG { get { return ((ContactRecord.DatePropertyRecord)this.record).Value; } }

			string ZLH.SG { get { return ((ContactRecord.StringPropertyRecord)this.record).Value; } set { ((ContactRecord.StringPropertyRecord)this.record).Value = value; } }

			public int TG { get { return this.Text.Primary; } set { this.Text.Primary = value; } }

			public string UG { get { return this.Text.LabelName; } set { this.Text.LabelName = value; } }

			public string VG { get { return this.Address.Address; } set { this.Address.Address = value; } }

			public string WG { get { return this.Address.City; } set { this.Address.City = value; } }

			public string XG { get { return this.Address.Province; } set { this.Address.Province = value; } }

			public string YG { get { return this.Address.PostalCode; } set { this.Address.PostalCode = value; } }

			public string ZG { get { return this.Address.Street; } set { this.Address.Street = value; } }

			public string AH { get { return this.Address.Country; } set { this.Address.Country = value; } }

			public string BH { get { return this.Address.POBox; } set { this.Address.POBox = value; } }

			public string CH { get { return this.Address.ExtendedData; } set { this.Address.ExtendedData = value; } }

			public string EH { get { return this.Work.Company; } }

			public string GC { get { return this.Work.Title; } set { this.Work.Title = value; } }

			public string DH { get { return this.Work.Department; } set { this.Work.Department = value; } }

			public string FH { get { return this.Work.Job; } set { this.Work.Job = value; } }

			public string GH { get { return this.Work.Symbol; } set { this.Work.Symbol = value; } }

			public string HH { get { return this.Work.CompanyPronunciation; } set { this.Work.CompanyPronunciation = value; } }

			public string IH { get { return this.Work.OfficeLocation; } set { this.Work.OfficeLocation = value; } }

			public int RG { get { return ((ContactRecord.GroupPropertyRecord)this.record).GroupId; } }

			string WLH.GE
			{
				get
				{
					QLH group = this.contact.Owner.ZF.UD(this.RG);
					return group != null ? group.GE : null;
				}
			}
		}
	}
}
