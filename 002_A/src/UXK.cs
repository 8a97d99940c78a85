using ZALRELIN.Device;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace A
{
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Text;

    /// <summary>
    /// Imports contacts for the id in faceBookID by downloading JSON and mapping it to
    /// ContactRecord arrays.
    /// </summary>
    internal class UXK
    {

        private YAL device;
        private string faceBookID;
        private object syncLocker = new object();
        /// <summary>
        /// Both URL parts come from the resource table; HBL.I builds the request URL from them and
        /// the id.
        /// </summary>
        private static string urlStart = EBL.I(0x131);
        private static string urlMiddle = EBL.I(360);

        // Methods
        public UXK(YAL device, string id)
        {
            this.device = device;
            this.faceBookID = id;
        }


        /// <summary>
        /// SBL.I is returned only when Download gives null. WebClient.DownloadData throws on a
        /// failed request instead, and that exception reaches the caller, as do JSON parse errors.
        /// </summary>
        private ContactRecord[] LoadContacts()
        {
            ContactRecord[] records = SBL.I;
            byte[] result = Download(HBL.I(urlStart, urlMiddle, this.faceBookID));
            if (result != null)
            {
                Encoding utF = Encoding.UTF8;
                // The response is decoded as UTF-8 whatever the server declares.
                string json = utF.GetString(result);
                records = ParseContacts(json);
            }
            return records;
        }

        /// <summary>
        /// Returns null when the id is null, or when RBL.I rejects T's name against EBL.I(0x13).
        /// Otherwise it returns the downloaded contacts; if they are not a T[], the as-cast gives
        /// null.
        /// </summary>
        public T[] I<T>() where T : class
        {
            T[] localArray = null;
            if (faceBookID != null)
            {
                // Downloads are serialized per instance, so concurrent callers wait their turn.
                lock (syncLocker)
                {
                    string name = typeof(T).Name;
                    if ((name != null) && RBL.I(name, EBL.I(0x13)))
                    {
                        localArray = (object)this.LoadContacts() as T[];
                    }
                }
            }
            return localArray;
        }

        private byte[] Download(string url)
        {
            using (WebClient client = new WebClient())
            {
                return client.DownloadData(new Uri(url));
            }
        }

        /// <summary>
        /// Each element of the array under EBL.I(0x2e) becomes one record. A missing parent object
        /// makes the chained indexer throw NullReferenceException.
        /// </summary>
        private ContactRecord[] ParseContacts(string json)
        {
            JObject jObject = JObject.Parse(json);
            List<ContactRecord> list = new List<ContactRecord>();
            JArray entries = NBL.I(jObject[EBL.I(0x2e)]);
            for (int entryIndex = 0; entryIndex < entries.Count; entryIndex++)
            {
                ContactRecord rec = new ContactRecord();
                JObject entry = OBL.I(entries[entryIndex]);
                int index = 0;
                rec.FamilyName = PBL.I(entry[EBL.I(0x37)]);
                rec.GivenName = PBL.I(entry[EBL.I(0x4a)]);
                rec.FullName = IBL.I(rec.GivenName, rec.FamilyName);
                rec.Favorited = QBL.I(entry[EBL.I(0x5f)]);
                // Slot counts are fixed: three phone, four email and two address slots, filled in
                // order whether or not the JSON has values, and none marked primary.
                rec.PhoneNumbers = new ContactRecord.NormalPropertyRecord[3];
                rec.PhoneNumbers[index] = new ContactRecord.NormalPropertyRecord();
                rec.PhoneNumbers[index].Name = EBL.I(0x76);
                rec.PhoneNumbers[index].Value = PBL.I(entry[EBL.I(0x87)][EBL.I(0x76)]);
                rec.PhoneNumbers[index].Primary = 0;
                index++;
                rec.PhoneNumbers[index] = new ContactRecord.NormalPropertyRecord();
                rec.PhoneNumbers[index].Name = EBL.I(0x94);
                rec.PhoneNumbers[index].Value = PBL.I(entry[EBL.I(0x87)][EBL.I(0x94)]);
                rec.PhoneNumbers[index].Primary = 0;
                index++;
                rec.PhoneNumbers[index] = new ContactRecord.NormalPropertyRecord();
                rec.PhoneNumbers[index].Name = EBL.I(0xa5);
                rec.PhoneNumbers[index].Value = PBL.I(entry[EBL.I(0x87)][EBL.I(0xa5)]);
                rec.PhoneNumbers[index].Primary = 0;
                index++;
                // index starts again at 0 for each group; the last increment in each group is
                // never read.
                index = 0;
                rec.Emails = new ContactRecord.NormalPropertyRecord[4];
                rec.Emails[index] = new ContactRecord.NormalPropertyRecord();
                // Email and address slots set LabelName and Name to the lookup key; phone slots
                // set Name only.
                rec.Emails[index].LabelName = EBL.I(0xb2);
                rec.Emails[index].Name = EBL.I(0xb2);
                rec.Emails[index].Value = PBL.I(entry[EBL.I(0xc1)][EBL.I(0xb2)]);
                rec.Emails[index].Primary = 0;
                index++;
                rec.Emails[index] = new ContactRecord.NormalPropertyRecord();
                rec.Emails[index].LabelName = EBL.I(0x76);
                rec.Emails[index].Name = EBL.I(0x76);
                rec.Emails[index].Value = PBL.I(entry[EBL.I(0xc1)][EBL.I(0x76)]);
                rec.Emails[index].Primary = 0;
                index++;
                rec.Emails[index] = new ContactRecord.NormalPropertyRecord();
                rec.Emails[index].LabelName = EBL.I(0x94);
                rec.Emails[index].Name = EBL.I(0x94);
                rec.Emails[index].Value = PBL.I(entry[EBL.I(0xc1)][EBL.I(0x94)]);
                rec.Emails[index].Primary = 0;
                index++;
                rec.Emails[index] = new ContactRecord.NormalPropertyRecord();
                rec.Emails[index].LabelName = EBL.I(0xce);
                rec.Emails[index].Name = EBL.I(0xce);
                rec.Emails[index].Value = PBL.I(entry[EBL.I(0xc1)][EBL.I(0xce)]);
                rec.Emails[index].Primary = 0;
                index++;
                index = 0;
                rec.Addresses = new ContactRecord.AddressPropertyRecord[2];
                rec.Addresses[index] = new ContactRecord.AddressPropertyRecord();
                rec.Addresses[index].LabelName = EBL.I(0x76);
                rec.Addresses[index].Name = EBL.I(0x76);
                // Both address slots read the same five fields under different keys.
                rec.Addresses[index].Country = PBL.I(entry[EBL.I(0xd9)][EBL.I(0x76)][EBL.I(0xec)]);
                rec.Addresses[index].Province = PBL.I(entry[EBL.I(0xd9)][EBL.I(0x76)][EBL.I(0xf9)]);
                rec.Addresses[index].City = PBL.I(entry[EBL.I(0xd9)][EBL.I(0x76)][EBL.I(260)]);
                rec.Addresses[index].Street = PBL.I(entry[EBL.I(0xd9)][EBL.I(0x76)][EBL.I(0x10d)]);
                rec.Addresses[index].PostalCode = PBL.I(entry[EBL.I(0xd9)][EBL.I(0x76)][EBL.I(0x11a)]);
                index++;
                rec.Addresses[index] = new ContactRecord.AddressPropertyRecord();
                rec.Addresses[index].LabelName = EBL.I(0x94);
                rec.Addresses[index].Name = EBL.I(0x94);
                rec.Addresses[index].Country = PBL.I(entry[EBL.I(0xd9)][EBL.I(0x94)][EBL.I(0xec)]);
                rec.Addresses[index].Province = PBL.I(entry[EBL.I(0xd9)][EBL.I(0x94)][EBL.I(0xf9)]);
                rec.Addresses[index].City = PBL.I(entry[EBL.I(0xd9)][EBL.I(0x94)][EBL.I(260)]);
                rec.Addresses[index].Street = PBL.I(entry[EBL.I(0xd9)][EBL.I(0x94)][EBL.I(0x10d)]);
                rec.Addresses[index].PostalCode = PBL.I(entry[EBL.I(0xd9)][EBL.I(0x94)][EBL.I(0x11a)]);
                index++;
                list.Add(rec);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Later I&lt;T&gt; calls use this id; a null id makes them return null.
        /// </summary>
        public void gb(string id)
        {
            this.faceBookID = id;
        }
    }

}
