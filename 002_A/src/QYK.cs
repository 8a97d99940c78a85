/*
 * One contact of the phone (ContactList's item), over its ContactRecord: names, account, photo and
 * texts map onto the record's fields, and each field list (phones, other numbers, e-mails,
 * messengers, web addresses, dates, postal addresses, workplaces, notes, nicknames, group
 * memberships) is a view over one of the record's arrays, adding to it. RT opens an edit and TT
 * ends it, marking the contact modified; a field's edit is its contact's. The lists are
 * enumerated as their item interfaces too, as ContactList.XE and ContactGroup.JH read them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace A
{
    internal class QYK : LZK<ContactRecord>, FLH, XVD, ANH, YJK
    {
        private VXK device;
        private string yf;
        private string bd;

        public QYK(VXK device)
        {
            this.device = device;
        }

        public QYK(VXK device, ContactRecord record)
            : this(device)
        {
            AQ = record;
        }

        MMK YJK.LB(DKK context, object state)
        {
            return LB(context, state);
        }

        public void RT()
        {
        }

        public void TT()
        {
            XT();
        }

        public int WC { get { return AQ.Id; } set { AQ.Id = value; } }

        public string IF { get { return AQ.AccountName; } set { AQ.AccountName = value; } }

        public string JF { get { return AQ.AccountType; } set { AQ.AccountType = value; } }

        public string KF { get { return AQ.GivenName; } set { AQ.GivenName = value; } }

        public string LF { get { return AQ.MiddleName; } set { AQ.MiddleName = value; } }

        public string MF { get { return AQ.FamilyName; } set { AQ.FamilyName = value; } }

        /// <summary>
        /// The full name, or while there is none the given, middle and family names joined by
        /// spaces ("" for a contact with no name).
        /// </summary>
        public string NF
        {
            get
            {
                if (!string.IsNullOrEmpty(AQ.FullName))
                {
                    return AQ.FullName;
                }
                return string.Join(" ", new List<string>(new string[] { KF, LF, MF }).FindAll(delegate(string part) { return !string.IsNullOrEmpty(part); }).ToArray());
            }
            set { AQ.FullName = value; }
        }

        public string PF { get { return AQ.FormalName; } set { AQ.FormalName = value; } }

        public byte[] QF { get { return AQ.PictureData; } set { AQ.PictureData = value; } }

        public string RF { get { return AQ.Picture; } set { AQ.Picture = value; } }

        public string SF { get { return AQ.RingTone; } set { AQ.RingTone = value; } }

        public string TF { get { return AQ.Prefix; } set { AQ.Prefix = value; } }

        public string UF { get { return AQ.Suffix; } set { AQ.Suffix = value; } }

        public string VF { get { return AQ.GivenPronunciation; } set { AQ.GivenPronunciation = value; } }

        public string WF { get { return AQ.MiddlePronunciation; } set { AQ.MiddlePronunciation = value; } }

        public string XF { get { return AQ.FamilyPronunciation; } set { AQ.FamilyPronunciation = value; } }

        /// <summary>YF and BD have no field in the record: the contact keeps them while it lives.</summary>
        public string YF { get { return yf; } set { yf = value; } }

        public string BD { get { return bd; } set { bd = value; } }

        public KLH BG { get { return new Fields(this, "PhoneNumbers"); } }

        public KLH JG { get { return new Fields(this, "Sips"); } }

        public KLH AG { get { return new Fields(this, "Emails"); } }

        public KLH FG { get { return new Fields(this, "IMAddresses"); } }

        public LLH CG { get { return new Fields(this, "Websites"); } }

        public OLH IG { get { return new Fields(this, "Dates"); } }

        public PLH DG { get { return new Fields(this, "Addresses"); } }

        public NLH EG { get { return new Fields(this, "Organizations"); } }

        public MLH GG { get { return new Fields(this, "Notes"); } }

        public MLH HG { get { return new Fields(this, "NickNames"); } }

        public TLH ZF { get { return new Fields(this, "Groups"); } }

        /// <summary>
        /// A field list of the contact: the record's array of that name, read anew at each use, and
        /// JB adds a record of the array's kind to it.
        /// </summary>
        internal sealed class Fields : KLH, LLH, OLH, PLH, NLH, MLH, TLH, IEnumerable<XLH>, IEnumerable<WLH>
        {
            private readonly QYK contact;
            private readonly FieldInfo array;

            internal Fields(QYK contact, string name)
            {
                this.contact = contact;
                this.array = typeof(ContactRecord).GetField(name);
            }

            private Array Records
            {
                get { return (Array)array.GetValue(contact.AQ) ?? Array.CreateInstance(array.FieldType.GetElementType(), 0); }
            }

            public int Count
            {
                get { return Records.Length; }
            }

            public XLH this[int index]
            {
                get { return new Field(contact, (ContactRecord.PropertyRecord)Records.GetValue(index)); }
            }

            private IEnumerable<Field> Items()
            {
                foreach (ContactRecord.PropertyRecord record in Records)
                {
                    yield return new Field(contact, record);
                }
            }

            public IEnumerator GetEnumerator()
            {
                return Items().GetEnumerator();
            }

            IEnumerator<XLH> IEnumerable<XLH>.GetEnumerator()
            {
                return Items().GetEnumerator();
            }

            IEnumerator<WLH> IEnumerable<WLH>.GetEnumerator()
            {
                return Items().GetEnumerator();
            }

            private Field Add(string label)
            {
                Array records = Records;
                Array grown = Array.CreateInstance(records.GetType().GetElementType(), records.Length + 1);
                records.CopyTo(grown, 0);
                ContactRecord.PropertyRecord record = (ContactRecord.PropertyRecord)Activator.CreateInstance(grown.GetType().GetElementType());
                ContactRecord.NamedPropertyRecord named = record as ContactRecord.NamedPropertyRecord;
                if (named != null)
                {
                    named.Name = label;
                }
                ContactRecord.NormalPropertyRecord normal = record as ContactRecord.NormalPropertyRecord;
                if (normal != null)
                {
                    normal.LabelName = label;
                }
                grown.SetValue(record, records.Length);
                array.SetValue(contact.AQ, grown);
                contact.XT();
                return new Field(contact, record);
            }

            public XLH JB(string label, string text)
            {
                Field field = Add(label);
                ((ContactRecord.NormalPropertyRecord)field.Record).Value = text;
                return field;
            }

            YLH LLH.JB(string label, string text)
            {
                return (YLH)JB(label, text);
            }

            public VLH JB(string label, DateTime date)
            {
                Field field = Add(label);
                ((ContactRecord.DatePropertyRecord)field.Record).Value = date;
                return field;
            }

            public AMH JB(string label)
            {
                return Add(label);
            }

            public BMH JB(string label, string company, string job)
            {
                Field field = Add(label);
                field.GC = company;
                field.FH = job;
                return field;
            }

            ZLH MLH.JB(string text)
            {
                Field field = Add(null);
                ((ContactRecord.StringPropertyRecord)field.Record).Value = text;
                return field;
            }

            public bool Contains(int group)
            {
                foreach (WLH membership in this)
                {
                    if (membership.RG == group)
                    {
                        return true;
                    }
                }
                return false;
            }

            public WLH JB(int group)
            {
                Field field = Add(null);
                ((ContactRecord.GroupPropertyRecord)field.Record).GroupId = group;
                return field;
            }
        }

        /// <summary>
        /// One field of a contact over its record: a text (phone, number, e-mail, messenger, web
        /// address; SG its value, TG its primary mark, UG its label), a date, a postal address (VG to
        /// CH: country, province, city, street, address, postal code, PO box, extra), a workplace (EH
        /// its label, GC company, DH department, FH job, GH title, HH symbol, IH office), a note or a
        /// group membership (RG the group, GE its name among the phone's groups); a field made with a
        /// label has it as its ULH.GE.
        /// </summary>
        internal sealed class Field : XLH, YLH, VLH, ZLH, AMH, BMH, WLH, ULH
        {
            private readonly QYK contact;
            internal readonly ContactRecord.PropertyRecord Record;

            internal Field(QYK contact, ContactRecord.PropertyRecord record)
            {
                this.contact = contact;
                this.Record = record;
            }

            private ContactRecord.NormalPropertyRecord Text { get { return (ContactRecord.NormalPropertyRecord)Record; } }

            private ContactRecord.AddressPropertyRecord Address { get { return (ContactRecord.AddressPropertyRecord)Record; } }

            private ContactRecord.OrganizationPropertyRecord Work { get { return (ContactRecord.OrganizationPropertyRecord)Record; } }

            public YVD BU { get { return contact.BU; } }

            public void RT()
            {
                contact.RT();
            }

            public void TT()
            {
                contact.TT();
            }

            string XLH.SG { get { return Text.Value; } }

            string YLH.SG { get { return Text.Value; } }

            DateTime VLH.SG { get { return ((ContactRecord.DatePropertyRecord)Record).Value; } }

            string ZLH.SG { get { return ((ContactRecord.StringPropertyRecord)Record).Value; } set { ((ContactRecord.StringPropertyRecord)Record).Value = value; } }

            public int TG { get { return Text.Primary; } set { Text.Primary = value; } }

            public string UG { get { return Text.LabelName; } set { Text.LabelName = value; } }

            public string VG { get { return Address.Country; } set { Address.Country = value; } }

            public string WG { get { return Address.Province; } set { Address.Province = value; } }

            public string XG { get { return Address.City; } set { Address.City = value; } }

            public string YG { get { return Address.Street; } set { Address.Street = value; } }

            public string ZG { get { return Address.Address; } set { Address.Address = value; } }

            public string AH { get { return Address.PostalCode; } set { Address.PostalCode = value; } }

            public string BH { get { return Address.POBox; } set { Address.POBox = value; } }

            public string CH { get { return Address.ExtendedData; } set { Address.ExtendedData = value; } }

            public string EH { get { return Work.LabelName; } }

            public string GC { get { return Work.Company; } set { Work.Company = value; } }

            public string DH { get { return Work.Department; } set { Work.Department = value; } }

            public string FH { get { return Work.Job; } set { Work.Job = value; } }

            public string GH { get { return Work.Title; } set { Work.Title = value; } }

            public string HH { get { return Work.Symbol; } set { Work.Symbol = value; } }

            public string IH { get { return Work.OfficeLocation; } set { Work.OfficeLocation = value; } }

            public int RG { get { return ((ContactRecord.GroupPropertyRecord)Record).GroupId; } }

            string ULH.GE { get { return ((ContactRecord.NamedPropertyRecord)Record).Name; } set { ((ContactRecord.NamedPropertyRecord)Record).Name = value; } }

            public string GE
            {
                get
                {
                    QLH group = ((ZALRELIN.WindowsPhone.SyncServices.ContactGroupList)contact.device.ZF).UD(RG);
                    return group != null ? group.GE : null;
                }
            }
        }
    }
}
