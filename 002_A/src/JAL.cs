/*
 * The phone's message threads (YAL.NB): KAL lists them, each a NAL over its record with its
 * messages (LAL, of MAL items). A load reads the thread records the phone holds, messages and all;
 * TM counts the messages of every thread. Sending is not part of this store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace A
{
    internal class JAL : JOH
    {
        private YAL device;
        private KAL threads;

        public JAL(YAL device)
        {
            this.device = device;
            this.threads = new KAL(this);
        }

        public YAL GZ
        {
            get { return this.device; }
        }

        public KAL ET
        {
            get { return this.threads; }
        }

        NOH JOH.ET
        {
            get { return this.threads; }
        }

        MOH JOH.FT
        {
            get { return null; }
        }

        public int TM
        {
            get
            {
                int count = 0;
                foreach (NAL thread in (IEnumerable<OOH>)this.threads)
                {
                    count += thread.IT.Count;
                }
                return count;
            }
        }

        public MMK AB(BKK callback, object state)
        {
            this.threads.ListClear();
            return new GMK(true, callback, state);
        }
    }

    /// <summary>The thread list of a JAL.</summary>
    internal class KAL : LXK<NAL, OOH>, NOH, ICollection, IEnumerable
    {
        private JAL owner;
        private int lastThreadId;

        public KAL(JAL owner)
        {
            this.owner = owner;
        }

        /// <summary>Replaces the list with the phone's threads, their messages filed in each.</summary>
        protected override bool CP(RLK task, object state)
        {
            base.ListClear();
            MsgThreadRecord[] records = this.owner.GZ.PC.I<MsgThreadRecord>();
            if (records != null)
            {
                foreach (MsgThreadRecord record in records)
                {
                    NAL thread = new NAL(this.owner, record);
                    base.ListAdd(thread);
                    foreach (MsgItemRecord item in record.Items ?? new MsgItemRecord[0])
                    {
                        thread.IT.ListAdd(new MAL(thread, item));
                    }
                    thread.YQ();
                    this.lastThreadId = Math.Max(this.lastThreadId, thread.WC);
                }
            }
            return true;
        }

        protected override bool BP(RLK task, object state)
        {
            return true;
        }

        public OOH UD(int id)
        {
            foreach (NAL thread in (IEnumerable<OOH>)this)
            {
                if (thread.WC == id)
                {
                    return thread;
                }
            }
            return null;
        }

        /// <summary>The thread with the same numbers, in any order.</summary>
        public OOH UD(string[] numbers)
        {
            foreach (NAL thread in (IEnumerable<OOH>)this)
            {
                if (thread.HO != null && thread.HO.Length == numbers.Length && Array.TrueForAll(numbers, delegate(string number) { return Array.Exists(thread.HO, delegate(string other) { return AUK.CB(other, number, true); }); }))
                {
                    return thread;
                }
            }
            return null;
        }

        public OOH JB(int id)
        {
            NAL thread = new NAL(this.owner, ++this.lastThreadId, string.Empty, 0, string.Empty, string.Empty, DateTime.Now);
            this.Add(thread);
            return thread;
        }

        public OOH JB(int id, string[] numbers, DateTime time)
        {
            NAL thread = new NAL(this.owner, ++this.lastThreadId, numbers, time);
            this.Add(thread);
            return thread;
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
