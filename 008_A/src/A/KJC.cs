namespace A
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using ZALRELIN.Device.BlackBerry.Serialization;

    /// <summary>
    /// The contacts of a contact manager (NIC.PO): loaded from its device's contact records, one
    /// contact (XYB) each; its changes are saved among those records (a backup refuses them).
    /// Contacts are found by number and by phone number as AUK compares them.
    /// </summary>
    internal class KJC : LXK<XYB, FLH>, BLH, IEnumerable
    {
        private NIC owner;
        private int lastId;

        internal KJC(NIC owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The list is emptied first; without records it stays empty and the load still succeeds.
        /// </summary>
        protected override bool CP(RLK task, object state)
        {
            base.ListClear();
            foreach (ContactRecord record in this.owner.GZ.MC.XB<ContactRecord>() ?? new ContactRecord[0])
            {
                XYB contact = new XYB(this.owner, record);
                base.ListAdd(contact);
                contact.YQ();
                lastId = Math.Max(lastId, contact.WC);
            }
            return true;
        }

        /// <summary>The contacts changed are saved among the device's records; the list then accepts them.</summary>
        protected override bool BP(RLK task, object state)
        {
            bool saved = RecordChanges.Save<ContactRecord>(this.owner.GZ.MC, this.GetChanges(), record => record.Id, (record, id) => record.Id = id);
            if (saved)
            {
                this.AcceptChanges();
            }
            return saved;
        }

        public FLH JB()
        {
            XYB contact = new XYB(this.owner);
            contact.WC = ++lastId;
            this.Add(contact);
            return contact;
        }

        public FLH JB(string first, string second, string third)
        {
            FLH contact = this.JB();
            contact.KF = first;
            contact.LF = second;
            contact.MF = third;
            return contact;
        }

        public FLH UD(int id)
        {
            foreach (FLH contact in (IEnumerable<FLH>)this)
            {
                if (contact.WC == id)
                {
                    return contact;
                }
            }
            return null;
        }

        public FLH XE(string number)
        {
            foreach (FLH contact in (IEnumerable<FLH>)this)
            {
                foreach (XLH phone in contact.BG)
                {
                    if (AUK.CB(phone.SG, number, false))
                    {
                        return contact;
                    }
                }
            }
            return null;
        }
    }
}
