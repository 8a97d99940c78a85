using System;
using System.Collections.Generic;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace A
{
	/// <summary>
	/// A contact of a BlackBerry 10 address book (012_A's BYB; 008_A's contact manager NIC lists the
	/// same, as JJC), over its record. Its names: LF given, KF middle, MF family, NF the full name;
	/// IF and JF its account's type and name; QF the picture. Its fields are lists over the record's
	/// arrays: phones BG, other numbers JG (SIP addresses), e-mails AG, messengers FG, web addresses
	/// CG, dates IG, postal addresses DG, workplaces EG, notes GG and group memberships ZF. Its other
	/// texts: PF picture, RF prefix, SF suffix, TF, UF and VF the given, middle and family names'
	/// pronunciations, WF formal name, XF ring tone. Memos (HG), YF and BD, which the record does
	/// not keep, stay with the contact. A field added goes into its array. A field's edit (RT ... TT) writes into its record and marks the contact changed. A
	/// backup is not written to: a contact saves nothing.
	/// </summary>
	internal class XYB : VVD<ContactRecord>, FLH, XVD, ANH, YJK
	{
		private readonly VKH owner;
		private readonly TextFields<ContactRecord.NormalPropertyRecord> phones;
		private readonly TextFields<ContactRecord.NormalPropertyRecord> numbers;
		private readonly TextFields<ContactRecord.NormalPropertyRecord> emails;
		private readonly TextFields<ContactRecord.IMAddressPropertyRecord> messengers;
		private readonly TextFields<ContactRecord.NormalPropertyRecord> webs;
		private readonly DateFields dates;
		private readonly AddressFields addresses;
		private readonly WorkFields workplaces;
		private readonly NoteFields notes;
		private readonly NoteFields memos;
		private readonly GroupFields groups;

		public XYB(VKH owner)
			: this(owner, new ContactRecord())
		{
		}

		public XYB(VKH owner, ContactRecord record)
			: base(record)
		{
			this.owner = owner;
			this.phones = new TextFields<ContactRecord.NormalPropertyRecord>(this, record.PhoneNumbers, value => this.AQ.PhoneNumbers = value);
			this.numbers = new TextFields<ContactRecord.NormalPropertyRecord>(this, record.Sips, value => this.AQ.Sips = value);
			this.emails = new TextFields<ContactRecord.NormalPropertyRecord>(this, record.Emails, value => this.AQ.Emails = value);
			this.messengers = new TextFields<ContactRecord.IMAddressPropertyRecord>(this, record.IMAddresses, value => this.AQ.IMAddresses = value);
			this.webs = new TextFields<ContactRecord.NormalPropertyRecord>(this, record.Websites, value => this.AQ.Websites = value);
			this.dates = new DateFields(this, record.Dates, value => this.AQ.Dates = value);
			this.addresses = new AddressFields(this, record.Addresses, value => this.AQ.Addresses = value);
			this.workplaces = new WorkFields(this, record.Organizations, value => this.AQ.Organizations = value);
			this.notes = new NoteFields(this, record.Notes, value => this.AQ.Notes = value);
			this.memos = new NoteFields(this, null, null);
			this.groups = new GroupFields(this, record.Groups, value => this.AQ.Groups = value);
		}

		public VKH Owner
		{
			get { return this.owner; }
		}

		public MMK LB(DKK callback, object state)
		{
			return new GMK(false, callback, state);
		}

		public void RT()
		{
		}

		public void TT()
		{
			this.XT();
		}

		public int WC
		{
			get { return this.AQ.Id; }
			set { this.AQ.Id = value; }
		}

		public string IF
		{
			get { return this.AQ.AccountType; }
			set { this.AQ.AccountType = value; }
		}

		public string JF
		{
			get { return this.AQ.AccountName; }
			set { this.AQ.AccountName = value; }
		}

		public string KF
		{
			get { return this.AQ.MiddleName; }
			set { this.AQ.MiddleName = value; }
		}

		public string LF
		{
			get { return this.AQ.GivenName; }
			set { this.AQ.GivenName = value; }
		}

		public string MF
		{
			get { return this.AQ.FamilyName; }
			set { this.AQ.FamilyName = value; }
		}

		public string NF
		{
			get { return this.AQ.FullName; }
			set { this.AQ.FullName = value; }
		}

		public string PF
		{
			get { return this.AQ.Picture; }
			set { this.AQ.Picture = value; }
		}

		public byte[] QF
		{
			get { return this.AQ.PictureData; }
			set { this.AQ.PictureData = value; }
		}

		public string RF
		{
			get { return this.AQ.Prefix; }
			set { this.AQ.Prefix = value; }
		}

		public string SF
		{
			get { return this.AQ.Suffix; }
			set { this.AQ.Suffix = value; }
		}

		public string TF
		{
			get { return this.AQ.GivenPronunciation; }
			set { this.AQ.GivenPronunciation = value; }
		}

		public string UF
		{
			get { return this.AQ.MiddlePronunciation; }
			set { this.AQ.MiddlePronunciation = value; }
		}

		public string VF
		{
			get { return this.AQ.FamilyPronunciation; }
			set { this.AQ.FamilyPronunciation = value; }
		}

		public string WF
		{
			get { return this.AQ.FormalName; }
			set { this.AQ.FormalName = value; }
		}

		public string XF
		{
			get { return this.AQ.RingTone; }
			set { this.AQ.RingTone = value; }
		}

		public string YF { get; set; }

		public string BD { get; set; }

		public KLH BG
		{
			get { return this.phones; }
		}

		public KLH JG
		{
			get { return this.numbers; }
		}

		public KLH AG
		{
			get { return this.emails; }
		}

		public KLH FG
		{
			get { return this.messengers; }
		}

		public LLH CG
		{
			get { return this.webs; }
		}

		public OLH IG
		{
			get { return this.dates; }
		}

		public PLH DG
		{
			get { return this.addresses; }
		}

		public NLH EG
		{
			get { return this.workplaces; }
		}

		public MLH GG
		{
			get { return this.notes; }
		}

		public MLH HG
		{
			get { return this.memos; }
		}

		public TLH ZF
		{
			get { return this.groups; }
		}

		/// <summary>
		/// The fields of one kind, over the records of one array of the contact's record; a field
		/// added goes into that array (when the record keeps it) and marks the contact changed.
		/// </summary>
		internal abstract class Fields<TField, TRecord> : List<TField> where TRecord : new()
		{
			private readonly XYB contact;
			private readonly List<TRecord> records = new List<TRecord>();
			private readonly Action<TRecord[]> keep;

			protected Fields(XYB contact, TRecord[] records, Action<TRecord[]> keep)
			{
				this.contact = contact;
				this.keep = keep;
				foreach (TRecord record in records ?? new TRecord[0])
				{
					this.records.Add(record);
					this.Add(this.Wrap(record));
				}
			}

			public XYB Contact
			{
				get { return this.contact; }
			}

			protected abstract TField Wrap(TRecord record);

			protected TField Add(TRecord record)
			{
				this.records.Add(record);
				if (this.keep != null)
				{
					this.keep(this.records.ToArray());
				}
				TField field = this.Wrap(record);
				this.Add(field);
				this.contact.XT();
				return field;
			}
		}

		/// <summary>Phones, other numbers, e-mails, messengers and web addresses.</summary>
		internal class TextFields<TRecord> : Fields<Field, TRecord>, KLH, LLH where TRecord : ContactRecord.NormalPropertyRecord, new()
		{
			public TextFields(XYB contact, TRecord[] records, Action<TRecord[]> keep)
				: base(contact, records, keep)
			{
			}

			protected override Field Wrap(TRecord record)
			{
				return new Field(this.Contact, record);
			}

			public XLH JB(string label, string text)
			{
				TRecord record = new TRecord();
				record.Name = label;
				record.Value = text;
				return this.Add(record);
			}

			YLH LLH.JB(string label, string text)
			{
				return (Field)this.JB(label, text);
			}

			XLH KLH.this[int index]
			{
				get { return this[index]; }
			}
		}

		internal class DateFields : Fields<DateField, ContactRecord.DatePropertyRecord>, OLH
		{
			public DateFields(XYB contact, ContactRecord.DatePropertyRecord[] records, Action<ContactRecord.DatePropertyRecord[]> keep)
				: base(contact, records, keep)
			{
			}

			protected override DateField Wrap(ContactRecord.DatePropertyRecord record)
			{
				return new DateField(this.Contact, record);
			}

			public VLH JB(string label, DateTime date)
			{
				ContactRecord.DatePropertyRecord record = new ContactRecord.DatePropertyRecord();
				record.Name = label;
				record.Value = date;
				return this.Add(record);
			}
		}

		internal class AddressFields : Fields<AddressField, ContactRecord.AddressPropertyRecord>, PLH
		{
			public AddressFields(XYB contact, ContactRecord.AddressPropertyRecord[] records, Action<ContactRecord.AddressPropertyRecord[]> keep)
				: base(contact, records, keep)
			{
			}

			protected override AddressField Wrap(ContactRecord.AddressPropertyRecord record)
			{
				return new AddressField(this.Contact, record);
			}

			public AMH JB(string label)
			{
				ContactRecord.AddressPropertyRecord record = new ContactRecord.AddressPropertyRecord();
				record.Name = label;
				return this.Add(record);
			}
		}

		internal class WorkFields : Fields<WorkField, ContactRecord.OrganizationPropertyRecord>, NLH
		{
			public WorkFields(XYB contact, ContactRecord.OrganizationPropertyRecord[] records, Action<ContactRecord.OrganizationPropertyRecord[]> keep)
				: base(contact, records, keep)
			{
			}

			protected override WorkField Wrap(ContactRecord.OrganizationPropertyRecord record)
			{
				return new WorkField(this.Contact, record);
			}

			public BMH JB(string label, string company, string title)
			{
				ContactRecord.OrganizationPropertyRecord record = new ContactRecord.OrganizationPropertyRecord();
				record.Name = label;
				record.Company = company;
				record.Title = title;
				return this.Add(record);
			}
		}

		internal class NoteFields : Fields<NoteField, ContactRecord.StringPropertyRecord>, MLH
		{
			public NoteFields(XYB contact, ContactRecord.StringPropertyRecord[] records, Action<ContactRecord.StringPropertyRecord[]> keep)
				: base(contact, records, keep)
			{
			}

			protected override NoteField Wrap(ContactRecord.StringPropertyRecord record)
			{
				return new NoteField(this.Contact, record);
			}

			public ZLH JB(string text)
			{
				ContactRecord.StringPropertyRecord record = new ContactRecord.StringPropertyRecord();
				record.Value = text;
				return this.Add(record);
			}
		}

		internal class GroupFields : Fields<Membership, ContactRecord.GroupPropertyRecord>, TLH
		{
			public GroupFields(XYB contact, ContactRecord.GroupPropertyRecord[] records, Action<ContactRecord.GroupPropertyRecord[]> keep)
				: base(contact, records, keep)
			{
			}

			protected override Membership Wrap(ContactRecord.GroupPropertyRecord record)
			{
				return new Membership(this.Contact, record);
			}

			public bool Contains(int group)
			{
				return this.Exists(membership => membership.RG == group);
			}

			public WLH JB(int group)
			{
				ContactRecord.GroupPropertyRecord record = new ContactRecord.GroupPropertyRecord();
				record.GroupId = group;
				return this.Add(record);
			}
		}

		/// <summary>A field of a contact over its record: the contact's state, and its edit.</summary>
		internal abstract class FieldBase
		{
			private readonly XYB contact;

			protected FieldBase(XYB contact)
			{
				this.contact = contact;
			}

			public XYB Contact
			{
				get { return this.contact; }
			}

			public YVD BU
			{
				get { return this.contact.BU; }
			}

			public void RT()
			{
			}

			public void TT()
			{
				this.contact.XT();
			}
		}

		/// <summary>A text field: its text SG, label key GE, primary mark TG, label name UG.</summary>
		internal class Field : FieldBase, XLH, YLH, ULH
		{
			private readonly ContactRecord.NormalPropertyRecord record;

			public Field(XYB contact, ContactRecord.NormalPropertyRecord record)
				: base(contact)
			{
				this.record = record;
			}

			public string SG
			{
				get { return this.record.Value; }
			}

			public int TG
			{
				get { return this.record.Primary; }
				set { this.record.Primary = value; }
			}

			public string GE
			{
				get { return this.record.Name; }
				set { this.record.Name = value; }
			}

			public string UG
			{
				get { return this.record.LabelName; }
				set { this.record.LabelName = value; }
			}
		}

		internal class DateField : FieldBase, VLH, ULH
		{
			private readonly ContactRecord.DatePropertyRecord record;

			public DateField(XYB contact, ContactRecord.DatePropertyRecord record)
				: base(contact)
			{
				this.record = record;
			}

			public DateTime SG
			{
				get { return this.record.Value; }
			}

			public string GE
			{
				get { return this.record.Name; }
				set { this.record.Name = value; }
			}
		}

		/// <summary>
		/// A postal address: VG the whole of it, ZG street, WG city, XG province, YG postal code,
		/// AH country, BH post box, CH the rest.
		/// </summary>
		internal class AddressField : FieldBase, AMH, ULH
		{
			private readonly ContactRecord.AddressPropertyRecord record;

			public AddressField(XYB contact, ContactRecord.AddressPropertyRecord record)
				: base(contact)
			{
				this.record = record;
			}

			public string GE
			{
				get { return this.record.Name; }
				set { this.record.Name = value; }
			}

			public string VG
			{
				get { return this.record.Address; }
				set { this.record.Address = value; }
			}

			public string WG
			{
				get { return this.record.City; }
				set { this.record.City = value; }
			}

			public string XG
			{
				get { return this.record.Province; }
				set { this.record.Province = value; }
			}

			public string YG
			{
				get { return this.record.PostalCode; }
				set { this.record.PostalCode = value; }
			}

			public string ZG
			{
				get { return this.record.Street; }
				set { this.record.Street = value; }
			}

			public string AH
			{
				get { return this.record.Country; }
				set { this.record.Country = value; }
			}

			public string BH
			{
				get { return this.record.POBox; }
				set { this.record.POBox = value; }
			}

			public string CH
			{
				get { return this.record.ExtendedData; }
				set { this.record.ExtendedData = value; }
			}
		}

		/// <summary>
		/// A workplace: EH the company, GC the title, DH department, FH job, GH symbol, HH the
		/// company's pronunciation, IH the office.
		/// </summary>
		internal class WorkField : FieldBase, BMH, ULH
		{
			private readonly ContactRecord.OrganizationPropertyRecord record;

			public WorkField(XYB contact, ContactRecord.OrganizationPropertyRecord record)
				: base(contact)
			{
				this.record = record;
			}

			public string GE
			{
				get { return this.record.Name; }
				set { this.record.Name = value; }
			}

			public string EH
			{
				get { return this.record.Company; }
			}

			public string GC
			{
				get { return this.record.Title; }
				set { this.record.Title = value; }
			}

			public string DH
			{
				get { return this.record.Department; }
				set { this.record.Department = value; }
			}

			public string FH
			{
				get { return this.record.Job; }
				set { this.record.Job = value; }
			}

			public string GH
			{
				get { return this.record.Symbol; }
				set { this.record.Symbol = value; }
			}

			public string HH
			{
				get { return this.record.CompanyPronunciation; }
				set { this.record.CompanyPronunciation = value; }
			}

			public string IH
			{
				get { return this.record.OfficeLocation; }
				set { this.record.OfficeLocation = value; }
			}
		}

		internal class NoteField : FieldBase, ZLH
		{
			private readonly ContactRecord.StringPropertyRecord record;

			public NoteField(XYB contact, ContactRecord.StringPropertyRecord record)
				: base(contact)
			{
				this.record = record;
			}

			public string SG
			{
				get { return this.record.Value; }
				set { this.record.Value = value; }
			}
		}

		/// <summary>A membership of a group: its number RG, and the name of the group of that number in the contact's address book.</summary>
		internal class Membership : WLH
		{
			private readonly XYB contact;
			private readonly ContactRecord.GroupPropertyRecord record;

			public Membership(XYB contact, ContactRecord.GroupPropertyRecord record)
			{
				this.contact = contact;
				this.record = record;
			}

			public int RG
			{
				get { return this.record.GroupId; }
			}

			public string GE
			{
				get
				{
					QLH group = this.contact.Owner.ZF.UD(this.record.GroupId);
					return group != null ? group.GE : null;
				}
			}
		}
	}
}
