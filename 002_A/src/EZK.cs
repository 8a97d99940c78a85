/*
 * Holds one contact and its groups, creating each lazily on first access. The contact starts with
 * empty arrays for IM addresses, SIPs, notes and nicknames, so code reading them can enumerate
 * without null checks. The group list is likewise never null once read.
 */
using System.Collections.Generic;

using ZALRELIN.Device.BlackBerry.Serialization;

namespace A {
    internal class EZK {
        ContactRecord contactRecord;
        List<ContactGroupRecord> groupRecords;

        public EZK() {
        }

        public ContactRecord I {
            get {
                if (this.contactRecord == null) {
                    this.contactRecord = new ContactRecord();

                    this.contactRecord.IMAddresses = new ContactRecord.IMAddressPropertyRecord[0];
                    this.contactRecord.Sips = new ContactRecord.NormalPropertyRecord[0];
                    this.contactRecord.Notes = new ContactRecord.StringPropertyRecord[0];
                    this.contactRecord.NickNames = new ContactRecord.StringPropertyRecord[0];
                }
                return this.contactRecord;
            }
        }

        public List<ContactGroupRecord> Groups {
            get {
                if (this.groupRecords == null) {
                    this.groupRecords = new List<ContactGroupRecord>();
                }
                return this.groupRecords;
            }
        }

    }
}
