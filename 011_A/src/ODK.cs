using System;
using System.Collections;
using System.Collections.Generic;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace A
{
	/// <summary>
	/// A contact of the phone over its record, as the PC-connectivity API hands it over
	/// (ContactRecord): its names, account, photo and texts, and its fields, phones BG, other numbers
	/// JG, e-mails AG, messengers FG, web addresses CG, dates IG, postal addresses DG, workplaces EG,
	/// notes GG, memos HG and groups ZF. A field belongs to the contact: editing one edits the
	/// contact (RT, TT). The record has no place for YF and BD, which stay with the contact. GZ saves
	/// the contact to the phone: a new or changed one is written, a deleted one removed.
	/// </summary>
	internal class ODK : VVD<ContactRecord>, FLH, YJK
	{
		private XDK device;
		private string yf;
		private string bd;

		public ODK(XDK device)
		{
			this.device = device;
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
			get { return this.AQ.GivenName; }
			set { this.AQ.GivenName = value; }
		}

		public string LF
		{
			get { return this.AQ.MiddleName; }
			set { this.AQ.MiddleName = value; }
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
			get { return this.AQ.FormalName; }
			set { this.AQ.FormalName = value; }
		}

		public byte[] QF
		{
			get { return this.AQ.PictureData; }
			set { this.AQ.PictureData = value; }
		}

		public string RF
		{
			get { return this.AQ.Picture; }
			set { this.AQ.Picture = value; }
		}

		public string SF
		{
			get { return this.AQ.RingTone; }
			set { this.AQ.RingTone = value; }
		}

		public string TF
		{
			get { return this.AQ.Prefix; }
			set { this.AQ.Prefix = value; }
		}

		public string UF
		{
			get { return this.AQ.Suffix; }
			set { this.AQ.Suffix = value; }
		}

		public string VF
		{
			get { return this.AQ.GivenPronunciation; }
			set { this.AQ.GivenPronunciation = value; }
		}

		public string WF
		{
			get { return this.AQ.FamilyPronunciation; }
			set { this.AQ.FamilyPronunciation = value; }
		}

		public string XF
		{
			get { return this.AQ.MiddlePronunciation; }
			set { this.AQ.MiddlePronunciation = value; }
		}

		public string YF
		{
			get { return this.yf; }
			set { this.yf = value; }
		}

		public string BD
		{
			get { return this.bd; }
			set { this.bd = value; }
		}

		public KLH BG
		{
			get { return new Fields<ContactRecord.NormalPropertyRecord>(this, () => this.AQ.PhoneNumbers, v => this.AQ.PhoneNumbers = v); }
		}

		public KLH JG
		{
			get { return new Fields<ContactRecord.NormalPropertyRecord>(this, () => this.AQ.Sips, v => this.AQ.Sips = v); }
		}

		public KLH AG
		{
			get { return new Fields<ContactRecord.NormalPropertyRecord>(this, () => this.AQ.Emails, v => this.AQ.Emails = v); }
		}

		public KLH FG
		{
			get { return new Fields<ContactRecord.IMAddressPropertyRecord>(this, () => this.AQ.IMAddresses, v => this.AQ.IMAddresses = v); }
		}

		public LLH CG
		{
			get { return new Fields<ContactRecord.NormalPropertyRecord>(this, () => this.AQ.Websites, v => this.AQ.Websites = v); }
		}

		public OLH IG
		{
			get { return new Fields<ContactRecord.DatePropertyRecord>(this, () => this.AQ.Dates, v => this.AQ.Dates = v); }
		}

		public PLH DG
		{
			get { return new Fields<ContactRecord.AddressPropertyRecord>(this, () => this.AQ.Addresses, v => this.AQ.Addresses = v); }
		}

		public NLH EG
		{
			get { return new Fields<ContactRecord.OrganizationPropertyRecord>(this, () => this.AQ.Organizations, v => this.AQ.Organizations = v); }
		}

		public MLH GG
		{
			get { return new Fields<ContactRecord.StringPropertyRecord>(this, () => this.AQ.Notes, v => this.AQ.Notes = v); }
		}

		public MLH HG
		{
			get { return new Fields<ContactRecord.StringPropertyRecord>(this, () => this.AQ.NickNames, v => this.AQ.NickNames = v); }
		}

		public TLH ZF
		{
			get { return new Fields<ContactRecord.GroupPropertyRecord>(this, () => this.AQ.Groups, v => this.AQ.Groups = v); }
		}

		/// <summary>The save of the contact, not started: YDK's batch runs it.</summary>
		internal RLK GZ(DKK callback, object state)
		{
			FKK kind = this.BU == YVD.Added ? FKK.I : (this.BU == YVD.Deleted ? FKK.J : FKK.K);
			RLK task = new RLK(new DLK(this.Save), null, null, state);
			if (callback != null)
			{
				task.AF += (sender, e) => callback(this, new EKK(state, this, e.IB, 100, task.CB, kind));
			}
			return task;
		}

		public MMK LB(DKK callback, object state)
		{
			RLK task = this.GZ(callback, state);
			task.FB();
			return task;
		}

		private bool Save(RLK task, object state)
		{
			DEK session = this.device.Session;
			bool saved = this.BU == YVD.Deleted ? session.Delete(this) : session.Save(this);
			if (saved)
			{
				this.YQ();
			}
			return saved;
		}

		/// <summary>The group of the contact's record with this number, in its device's groups.</summary>
		private QLH Group(int id)
		{
			return this.device.ZF.UD(id);
		}

		/// <summary>
		/// One kind of the contact's fields, over the array of the record that holds them: JB adds a
		/// field to the array.
		/// </summary>
		private class Fields<T> : KLH, LLH, MLH, OLH, PLH, NLH, TLH where T : ContactRecord.PropertyRecord, new()
		{
			private ODK contact;
			private Func<T[]> get;
			private Action<T[]> set;

			public Fields(ODK contact, Func<T[]> get, Action<T[]> set)
			{
				this.contact = contact;
				this.get = get;
				this.set = set;
			}

			public int Count
			{
				get { return this.Records.Length; }
			}

			XLH KLH.this[int index]
			{
				get { return new Field(this.contact, this.Records[index]); }
			}

			private T[] Records
			{
				get { return this.get() ?? new T[0]; }
			}

			XLH KLH.JB(string label, string text)
			{
				return this.Add(label, text);
			}

			YLH LLH.JB(string label, string text)
			{
				return this.Add(label, text);
			}

			ZLH MLH.JB(string text)
			{
				T record = new T();
				((ContactRecord.StringPropertyRecord)(object)record).Value = text;
				return this.Add(record);
			}

			VLH OLH.JB(string label, DateTime date)
			{
				T record = new T();
				((ContactRecord.DatePropertyRecord)(object)record).Name = label;
				((ContactRecord.DatePropertyRecord)(object)record).Value = date;
				return this.Add(record);
			}

			AMH PLH.JB(string label)
			{
				T record = new T();
				((ContactRecord.NormalPropertyRecord)(object)record).LabelName = label;
				return this.Add(record);
			}

			BMH NLH.JB(string label, string first, string second)
			{
				T record = new T();
				ContactRecord.OrganizationPropertyRecord workplace = (ContactRecord.OrganizationPropertyRecord)(object)record;
				workplace.LabelName = label;
				workplace.Company = first;
				workplace.Department = second;
				return this.Add(record);
			}

			WLH TLH.JB(int group)
			{
				T record = new T();
				((ContactRecord.GroupPropertyRecord)(object)record).GroupId = group;
				return this.Add(record);
			}

			public bool Contains(int group)
			{
				return Array.Exists(this.Records, r => ((ContactRecord.GroupPropertyRecord)(object)r).GroupId == group);
			}

			public IEnumerator GetEnumerator()
			{
				foreach (T record in this.Records)
				{
					yield return new Field(this.contact, record);
				}
			}

			private Field Add(string label, string text)
			{
				T record = new T();
				((ContactRecord.NormalPropertyRecord)(object)record).LabelName = label;
				((ContactRecord.NormalPropertyRecord)(object)record).Value = text;
				return this.Add(record);
			}

			private Field Add(T record)
			{
				List<T> records = new List<T>(this.Records);
				records.Add(record);
				this.set(records.ToArray());
				return new Field(this.contact, record);
			}
		}

		/// <summary>
		/// A field of the contact, over its record: a text (a number, an e-mail, a messenger, a web
		/// address: its label key GE, the text SG, whether it is the first TG), a note, a date, a
		/// postal address or workplace by its parts, or a group by its number.
		/// </summary>
		private class Field : ULH, XLH, YLH, ZLH, VLH, AMH, BMH, WLH
		{
			private ODK contact;
			private ContactRecord.PropertyRecord record;

			public Field(ODK contact, ContactRecord.PropertyRecord record)
			{
				this.contact = contact;
				this.record = record;
			}

			public YVD BU
			{
				get { return this.contact.BU; }
			}

			public void RT()
			{
				this.contact.RT();
			}

			public void TT()
			{
				this.contact.TT();
			}

			private ContactRecord.NormalPropertyRecord Text
			{
				get { return (ContactRecord.NormalPropertyRecord)this.record; }
			}

			private ContactRecord.AddressPropertyRecord Address
			{
				get { return (ContactRecord.AddressPropertyRecord)this.record; }
			}

			private ContactRecord.OrganizationPropertyRecord Workplace
			{
				get { return (ContactRecord.OrganizationPropertyRecord)this.record; }
			}

			/// <summary>A date's label is its name; a text's its label.</summary>
			string ULH.GE
			{
				get
				{
					ContactRecord.DatePropertyRecord date = this.record as ContactRecord.DatePropertyRecord;
					return date != null ? date.Name : this.Text.LabelName;
				}
				set
				{
					ContactRecord.DatePropertyRecord date = this.record as ContactRecord.DatePropertyRecord;
					if (date != null)
					{
						date.Name = value;
					}
					else
					{
						this.Text.LabelName = value;
					}
				}
			}

			string XLH.SG
			{
				get { return this.Text.Value; }
			}

			public int TG
			{
				get { return this.Text.Primary; }
				set { this.Text.Primary = value; }
			}

			string YLH.SG
			{
				get { return this.Text.Value; }
			}

			public string UG
			{
				get { return this.Text.Name; }
				set { this.Text.Name = value; }
			}

			string ZLH.SG
			{
				get { return ((ContactRecord.StringPropertyRecord)this.record).Value; }
				set { ((ContactRecord.StringPropertyRecord)this.record).Value = value; }
			}

			DateTime VLH.SG
			{
				get { return ((ContactRecord.DatePropertyRecord)this.record).Value; }
			}

			public string VG
			{
				get { return this.Address.Country; }
				set { this.Address.Country = value; }
			}

			public string WG
			{
				get { return this.Address.Province; }
				set { this.Address.Province = value; }
			}

			public string XG
			{
				get { return this.Address.City; }
				set { this.Address.City = value; }
			}

			public string YG
			{
				get { return this.Address.Street; }
				set { this.Address.Street = value; }
			}

			public string ZG
			{
				get { return this.Address.Address; }
				set { this.Address.Address = value; }
			}

			public string AH
			{
				get { return this.Address.PostalCode; }
				set { this.Address.PostalCode = value; }
			}

			public string BH
			{
				get { return this.Address.POBox; }
				set { this.Address.POBox = value; }
			}

			public string CH
			{
				get { return this.Address.ExtendedData; }
				set { this.Address.ExtendedData = value; }
			}

			public string EH
			{
				get { return this.Workplace.Company; }
			}

			public string GC
			{
				get { return this.Workplace.Department; }
				set { this.Workplace.Department = value; }
			}

			public string DH
			{
				get { return this.Workplace.Job; }
				set { this.Workplace.Job = value; }
			}

			public string FH
			{
				get { return this.Workplace.Title; }
				set { this.Workplace.Title = value; }
			}

			public string GH
			{
				get { return this.Workplace.Symbol; }
				set { this.Workplace.Symbol = value; }
			}

			public string HH
			{
				get { return this.Workplace.CompanyPronunciation; }
				set { this.Workplace.CompanyPronunciation = value; }
			}

			public string IH
			{
				get { return this.Workplace.OfficeLocation; }
				set { this.Workplace.OfficeLocation = value; }
			}

			/// <summary>The group's name, empty when the device has no group of that number.</summary>
			string WLH.GE
			{
				get
				{
					QLH group = this.contact.Group(this.RG);
					return group != null ? group.GE : string.Empty;
				}
			}

			public int RG
			{
				get { return ((ContactRecord.GroupPropertyRecord)this.record).GroupId; }
			}
		}
	}
}
