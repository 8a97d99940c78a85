namespace A
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    ///     SmsThreadRecordVector
    /// </summary>
    internal class JIC : KXK<MIC, OOH>, NOH, ICollection, IEnumerable, WJK, UJK, QJK, TJK
    {
        private IIC owner;
        private int lastThreadId;

        internal JIC(IIC owner)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Rebuilds the list from the device's stored records. The list is emptied first, so
        /// repeated calls do not duplicate threads.
        /// </summary>
        protected override bool CP(RLK task, object state)
        {
            base.ListClear();

            ZALRELIN.Device.BlackBerry.Serialization.MsgThreadRecord[] records = this.owner.GZ.MC.XB<ZALRELIN.Device.BlackBerry.Serialization.MsgThreadRecord>();
            // With no records the list stays empty and the load still reports success.
            if (records != null)
            {
                foreach (ZALRELIN.Device.BlackBerry.Serialization.MsgThreadRecord record in records)
                {
                    MIC thread = new MIC(this.owner, record);
                    base.ListAdd(thread);
                    lastThreadId = Math.Max(lastThreadId, thread.WC);
                    // The thread's YQ runs before its messages are added. Each message gets its
                    // own YQ right after it joins the list.
                    thread.YQ();
                    foreach (ZALRELIN.Device.BlackBerry.Serialization.MsgItemRecord item in record.Items)
                    {
                        LIC message = new LIC(thread, item);
                        thread.IT.ListAdd(message);
                        message.YQ();
                    }
                }
            }
            return true;
        }

        OOH NOH.UD(int id)
        {
            return this.UD(id);
        }

        /// <summary>
        /// Linear search that returns the first match, or null.
        /// </summary>
        public MIC UD(int id)
        {
            foreach (MIC thread in (IEnumerable<OOH>)this)
            {
                if (thread.WC == id)
                {
                    return thread;
                }
            }
            return null;
        }

        OOH NOH.UD(string[] numbers)
        {
            return this.UD(numbers);
        }

        /// <summary>
        /// First thread whose numbers SUK.I accepts, or null.
        /// </summary>
        public MIC UD(string[] numbers)
        {
            foreach (MIC thread in (IEnumerable<OOH>)this)
            {
                if (SUK.I(thread.HO, numbers))
                {
                    return thread;
                }
            }
            return null;
        }

        OOH NOH.JB(int id, string[] numbers, DateTime time)
        {
            MIC thread = new MIC(this.owner, id, numbers, time);
            // The id argument is overwritten here. Ids come from lastThreadId, which starts at 1
            // and grows through JB. Loading in CP raises it to the highest loaded id.
            thread.WC = ++lastThreadId;
            this.Add(thread);
            return thread;
        }

        OOH NOH.JB(int id)
        {
            // Empty number and snippet, no contact, current local time.
            return this.JB(id, string.Empty, 0, string.Empty, string.Empty, DateTime.Now);
        }

        public MIC JB(int id, string number, int contactId, string contactName, string snippet, DateTime time)
        {
            MIC thread = new MIC(this.owner, id, number, contactId, contactName, snippet, time);
            thread.WC = ++lastThreadId;
            this.Add(thread);
            return thread;
        }

        /// <summary>
        /// The threads changed, each with its messages, are saved among the device's records (a
        /// backup refuses them), and the list then accepts them; a thread alone is not saved
        /// (MIC.LB).
        /// </summary>
        public MMK LB(BKK callback, DKK itemCallback, object state)
        {
            RLK task = new RLK(new DLK(this.Save), itemCallback, callback, state);
            task.FB();
            return task;
        }

        public MMK LB(BKK callback, object state)
        {
            return this.LB(callback, null, state);
        }

        private bool Save(RLK task, object state)
        {
            MIC[] changes = this.GetChanges();
            foreach (MIC thread in changes)
            {
                List<ZALRELIN.Device.BlackBerry.Serialization.MsgItemRecord> items = new List<ZALRELIN.Device.BlackBerry.Serialization.MsgItemRecord>();
                foreach (LIC message in (IEnumerable<ROH>)thread.IT)
                {
                    items.Add(message.AQ);
                }
                thread.AQ.Items = items.ToArray();
            }
            bool saved = RecordChanges.Save<ZALRELIN.Device.BlackBerry.Serialization.MsgThreadRecord>(this.owner.GZ.MC, changes, record => record.Id, (record, id) => record.Id = id);
            if (saved)
            {
                this.AcceptChanges();
            }
            return saved;
        }

        public VJK OB
        {
            get
            {
                return VJK.Default;
            }
        }

        void NOH.Clear()
        {
            this.Clear();
        }

        bool NOH.UL(OOH item)
        {
            return this.Remove(item);
        }

        void NOH.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }

        OOH NOH.this[int index]
        {
            get { return this[index]; }
        }
    }
}
