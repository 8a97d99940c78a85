namespace ZALRELIN.Device.BlackBerry.Serialization
{
    using System;
    using System.Xml.Serialization;
    using A;

    /// <summary>
    /// Root element for contact property labels.
    /// </summary>
    internal class LabelContent
    {
        public ContactPropertyLabelRecord[] Labels;
    }

    internal class GroupContent
    {
        public ContactGroupRecord[] Groups;
    }

    internal class AccountContent
    {
        public ContactAccountRecord[] Accounts;
    }

    /// <summary>
    /// Root element for contacts.
    /// </summary>
    public class ContactContent
    {
        public ContactRecord[] Contacts;
    }
    /// <summary>
    /// One contact. XmlSerializer writes each public field as an element of the same name, so
    /// renaming a field changes the stored XML.
    /// </summary>
    public class ContactRecord : WVD
    {
        public int Id;
        public string AccountName;
        public string AccountType;
        public string GivenName;
        public string MiddleName;
        public string FamilyName;
        public string FullName;
        public string FormalName;
        /// <summary>
        /// XmlSerializer writes this byte array as base64 text.
        /// </summary>
        public byte[] PictureData;
        public string Picture;
        public string RingTone;
        /// <summary>
        /// DateTime is not nullable, so a missing element leaves DateTime.MinValue.
        /// </summary>
        public DateTime CreateTime;
        public DateTime ModifiedTime;
        public string Prefix;
        public string Suffix;
        public string GivenPronunciation;
        public string FamilyPronunciation;
        public string MiddlePronunciation;

        public bool Favorited;

        /// <summary>
        /// XmlSerializer leaves these arrays null when their element is absent, so check before
        /// iterating.
        /// </summary>
        public GroupPropertyRecord[] Groups;
        public NormalPropertyRecord[] Emails;
        public NormalPropertyRecord[] PhoneNumbers;
        public IMAddressPropertyRecord[] IMAddresses;
        public AddressPropertyRecord[] Addresses;
        public OrganizationPropertyRecord[] Organizations;
        public NormalPropertyRecord[] Websites;
        public StringPropertyRecord[] NickNames;
        public StringPropertyRecord[] Notes;
        public NormalPropertyRecord[] Sips;
        public DatePropertyRecord[] Dates;

        /// <summary>
        /// Base of the per-property records. Every property carries an Id, and the derived types
        /// add fields on top of it.
        /// </summary>
        public class PropertyRecord : WVD
        {
            public int Id;
        }
        public class GroupPropertyRecord : PropertyRecord
        {
            public int GroupId;
        }
        public class StringPropertyRecord : PropertyRecord
        {
            public string Value;
        }

        public class NamedPropertyRecord : PropertyRecord
        {
            public string Name;
        }
        public class NormalPropertyRecord : NamedPropertyRecord
        {
            public string LabelName;
            public string Value;
            /// <summary>
            /// Primary is an int, not a bool.
            /// </summary>
            public int Primary;
        }
        public class IMAddressPropertyRecord : NormalPropertyRecord
        {
            public string ServiceProvider;
        }
        public class AddressPropertyRecord : NormalPropertyRecord
        {
            public string Country;
            public string Province;
            public string City;
            public string Street;
            public string Address;
            public string PostalCode;
            public string POBox;
            public string ExtendedData;
        }
        public class OrganizationPropertyRecord : NormalPropertyRecord
        {
            public string Company;
            public string Department;
            public string Job;
            public string Title;
            public string Symbol;
            public string CompanyPronunciation;
            public string OfficeLocation;
        }
        /// <summary>
        /// Derives from NamedPropertyRecord, so it has a Name but no LabelName or Primary.
        /// </summary>
        public class DatePropertyRecord : NamedPropertyRecord
        {
            public DateTime Value;
        }

    }
}
