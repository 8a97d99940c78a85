/*
 * The messages of one thread (NAL.IT): MAL items over the thread's message records. A change to
 * the list marks an unchanged thread modified; JB makes an unsent message, numbered after the
 * thread's last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace A
{
    internal class LAL : LXK<MAL, ROH>, MOH, ICollection, IEnumerable
    {
        private NAL thread;
        private int lastMessageId;

        public LAL(NAL thread)
        {
            this.thread = thread;
        }

        protected override void RJ(DWD e)
        {
            base.RJ(e);
            if ((e.I == ZVD.CC || e.I == ZVD.Rc || e.I == ZVD.Qc) && this.thread.BU == YVD.Unchanged)
            {
                this.thread.XT();
            }
        }

        protected override bool CP(RLK task, object state)
        {
            return true;
        }

        protected override bool BP(RLK task, object state)
        {
            return true;
        }

        public ROH UD(int id)
        {
            foreach (MAL message in (IEnumerable<ROH>)this)
            {
                if (message.WC == id)
                {
                    return message;
                }
            }
            return null;
        }

        public ROH JB(SOH type, string number, string content)
        {
            foreach (MAL message in (IEnumerable<ROH>)this)
            {
                this.lastMessageId = Math.Max(this.lastMessageId, message.WC);
            }
            MAL created = new MAL(this.thread, new MsgItemRecord());
            created.AQ.Id = ++this.lastMessageId;
            created.AQ.ThreadId = this.thread.WC;
            created.VN = type;
            created.SN = number;
            created.UN = content;
            created.WN = DateTime.Now;
            created.XN = WOH.Unsent;
            this.Add(created);
            return created;
        }

        void MOH.Clear()
        {
            this.Clear();
        }

        bool MOH.UL(ROH item)
        {
            return this.Remove(item);
        }

        void MOH.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }

        ROH MOH.this[int index]
        {
            get { return this[index]; }
        }
    }

    /// <summary>One message of a thread, over its record; its time is kept as NAL keeps the thread's.</summary>
    internal class MAL : LZK<MsgItemRecord>, ROH, QOH, XVD, ANH, YJK
    {
        private NAL thread;

        public MAL(NAL thread, MsgItemRecord record)
        {
            this.thread = thread;
            this.AQ = record;
        }

        public int WC
        {
            get { return this.AQ.Id; }
        }

        public string SN
        {
            get { return this.AQ.Number; }
            set { this.AQ.Number = value; }
        }

        public string UN
        {
            get { return this.AQ.Content; }
            set { this.AQ.Content = value; }
        }

        public SOH VN
        {
            get { return this.AQ.SmsType; }
            set { this.AQ.SmsType = value; }
        }

        public DateTime WN
        {
            get { return OXK.Z(this.AQ.Time); }
            set { this.AQ.Time = OXK.I(value); }
        }

        public WOH XN
        {
            get { return this.AQ.SendState; }
            set { this.AQ.SendState = value; }
        }

        public bool BO
        {
            get { return this.AQ.Read; }
            set { this.AQ.Read = value; }
        }

        /// <summary>The message's contact (its id on the phone) and the message's thread.</summary>
        public string TN
        {
            get { return this.AQ.ContactId; }
            set { this.AQ.ContactId = value; }
        }

        public NAL GZ
        {
            get { return this.thread; }
        }

        public UOH GT
        {
            get { return null; }
        }
    }
}
