using System;
using System.Collections.Generic;
using A;
using ZALRELIN.Device;

namespace iTunesBackupDevice
{
    /// <summary>The key that ties a record or value to its row in the phone's database.</summary>
    internal class RecordAnchor
    {
        public string RecordKey;
    }

    /// <summary>
    /// A contact of the device database with its values. A new contact is added; Commit accepts
    /// it, as AcceptChanges accepts the values of a list.
    /// </summary>
    internal class ContactRecord : VVD<WVD>
    {
        public ContactRecord(IOSDeviceDB deviceDB)
        {
            DeviceDB = deviceDB;
        }

        public IOSDeviceDB DeviceDB { get; private set; }

        public ContactAnchor Anchor { get; } = new ContactAnchor();

        public int RowID { get; set; }

        public int StoreID { get; set; }

        public string AccountName { get; set; }

        public string AccountType { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string MiddleName { get; set; }

        public string Nickname { get; set; }

        public string Prefix { get; set; }

        public string Suffix { get; set; }

        public string PhoneticFirstName { get; set; }

        public string PhoneticLastName { get; set; }

        public string ExtraText { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime ModificationDate { get; set; }

        public byte[] Image { get; set; }

        public DataItemList<LabeledValue, LabeledValue> Phones { get; } = new DataItemList<LabeledValue, LabeledValue>();

        public DataItemList<LabeledValue, LabeledValue> Emails { get; } = new DataItemList<LabeledValue, LabeledValue>();

        public DataItemList<LabeledValue, LabeledValue> Urls { get; } = new DataItemList<LabeledValue, LabeledValue>();

        public DataItemList<LabeledValue, LabeledValue> RelatedNames { get; } = new DataItemList<LabeledValue, LabeledValue>();

        public DataItemList<LabeledValue, LabeledValue> Others { get; } = new DataItemList<LabeledValue, LabeledValue>();

        public DataItemList<DateValue, DateValue> Dates { get; } = new DataItemList<DateValue, DateValue>();

        public DataItemList<AddressValue, AddressValue> Addresses { get; } = new DataItemList<AddressValue, AddressValue>();

        public DataItemList<ServiceValue, ServiceValue> InstantMessages { get; } = new DataItemList<ServiceValue, ServiceValue>();

        public DataItemList<ServiceValue, ServiceValue> SocialProfiles { get; } = new DataItemList<ServiceValue, ServiceValue>();

        public DataItemList<OrganizationValue, OrganizationValue> Organizations { get; } = new DataItemList<OrganizationValue, OrganizationValue>();

        public DataItemList<GroupMember, GroupMember> GroupMembers { get; } = new DataItemList<GroupMember, GroupMember>();

        public TextList Notes { get; } = new TextList();

        public TextList Aliases { get; } = new TextList();

        public void Commit()
        {
            YQ();
        }

        internal class ContactAnchor : RecordAnchor
        {
            public DateTime birthday;
        }

        /// <summary>A value of a contact: its label, row and anchor. A new value is added until accepted.</summary>
        internal abstract class Entry : VVD<WVD>
        {
            protected Entry(string label)
            {
                Label = label;
            }

            public string Label { get; set; }

            public int RowID { get; set; }

            public RecordAnchor Anchor { get; } = new RecordAnchor();
        }

        internal class LabeledValue : Entry
        {
            public LabeledValue(string label, string value)
                : base(label)
            {
                Value = value;
            }

            public string Value { get; set; }
        }

        internal class DateValue : Entry
        {
            public DateValue(string label, DateTime date)
                : base(label)
            {
                Date = date;
            }

            public DateTime Date { get; set; }
        }

        internal class AddressValue : Entry
        {
            public AddressValue(string label)
                : base(label)
            {
            }

            public string Street { get; set; }

            public string City { get; set; }

            public string State { get; set; }

            public string PostalCode { get; set; }

            public string Country { get; set; }

            public string CountryCode { get; set; }
        }

        internal class ServiceValue : Entry
        {
            public ServiceValue(string label, string value)
                : base(label)
            {
                Value = value;
            }

            public string Service { get; set; }

            public string Value { get; set; }

            public string Identifier { get; set; }
        }

        internal class OrganizationValue : Entry
        {
            public OrganizationValue(string label, string name, string phoneticName)
                : base(label)
            {
                Name = name;
                PhoneticName = phoneticName;
            }

            public string Name { get; set; }

            public string PhoneticName { get; set; }

            public string JobTitle { get; set; }

            public string Department { get; set; }
        }

        /// <summary>The contact's membership of the group with this row ID.</summary>
        internal class GroupMember : Entry
        {
            public GroupMember(ContactRecord contact)
                : base(null)
            {
                Contact = contact;
            }

            public ContactRecord Contact { get; private set; }

            public int GroupID { get; set; }
        }

        internal class TextValue : Entry
        {
            public TextValue(string text)
                : base(null)
            {
                Text = text;
            }

            public string Text { get; set; }
        }

        /// <summary>The notes or aliases of a contact: Parse adds the stored text as one of them.</summary>
        internal class TextList : DataItemList<TextValue, TextValue>
        {
            public void Parse(string text)
            {
                Add(new TextValue(text));
            }
        }
    }
}
