namespace A
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    internal class KIC : LXK<LIC, ROH>, MOH, ICollection, IEnumerable, WJK, UJK, QJK, TJK
    {
        private MIC thread;
        private int lastMessageId;

        internal KIC(MIC thread)
        {
            this.thread = thread;
        }

        /// <summary>
        /// After the base handling, an add, remove or change of kind CC, Rc or Qc calls the
        /// thread's XT, but only while the thread's BU is ON.
        /// </summary>
        protected override void RJ(DWD e)
        {
            base.RJ(e);
            switch (e.I)
            {
                case ZVD.CC:
                case ZVD.Rc:
                case ZVD.Qc:

                    if (this.thread.BU == YVD.ON)
                    {
                        this.thread.XT();
                    }
                    break;
            }

        }

        /// <summary>
        /// Messages are filled by JIC.CP through ListAdd, so loading here only reports success.
        /// </summary>
        protected override bool CP(RLK task, object state)
        {
            return true;
        }

        protected override bool BP(RLK task, object state)
        {
            return true;
        }

        ROH MOH.UD(int id)
        {
            return this.UD(id);
        }

        public LIC UD(int id)
        {
            foreach (LIC message in (IEnumerable<ROH>)this)
            {
                if (message.WC == id)
                {
                    return message;
                }
            }
            return null;
        }

        /// <summary>
        /// Message ids count up from 1 within each thread, above the ids of loaded messages.
        /// </summary>
        public LIC JB()
        {
            foreach (LIC existing in (IEnumerable<ROH>)this)
            {
                if (existing.WC > lastMessageId)
                {
                    lastMessageId = existing.WC;
                }
            }
            LIC message = new LIC(thread);
            message.WC = ++lastMessageId;
            this.Add(message);
            return message;
        }

        public LIC JB(SOH type, string number, string content)
        {
            LIC message = this.JB();
            message.VN = type;
            message.SN = number;
            message.UN = content;
            message.WN = DateTime.Now;
            // New messages start as Unsent.
            message.XN = WOH.Unsent;
            return message;
        }

        ROH MOH.JB(SOH type, string number, string content)
        {
            return this.JB(type, number, content);
        }

        /// <summary>
        /// Counts messages whose Read flag is false. Five messages with two read give 3. The stored
        /// UnReadCount is not updated.
        /// </summary>
        public int GZ
        {
            get
            {
                int count = 0;
                foreach (ROH message in (IEnumerable<ROH>)this)
                {
                    if (!((QOH)message).BO)
                    {
                        count++;
                    }
                }
                return count;
            }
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
}
