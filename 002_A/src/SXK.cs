namespace A
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using ZALRELIN.Device.BlackBerry.Serialization;

    /// <summary>
    /// Call history list; items are stored as TXK and exposed as QKH.
    /// </summary>
    internal class SXK : KXK<TXK, QKH>, PKH, ICollection<QKH>, IEnumerable<QKH>, IEnumerable, WJK, UJK, QJK, TJK
    {
        private const string ListFileName = "Calllogs.list";
        private RXK owner;
        private int lastId;

        // Methods
        public SXK(RXK owner)
        {
            this.owner = owner;
        }


        /// <summary>
        /// Rebuilt from scratch: the list is cleared first, so a null record array leaves it empty
        /// and still reports success. YQ runs on each item after it is added.
        /// </summary>
        protected override bool CP(RLK operation, object state)
        {
            base.ListClear();
            CalllogRecord[] records = this.owner.GZ.PC.I<CalllogRecord>();
            if (records != null)
            {
                int length = MBL.I(records);
                int index = 0;
                while (index < length)
                {
                    CalllogRecord record = records[index];
                    TXK item = new TXK(this.owner, record);
                    base.ListAdd(item);
                    item.YQ();
                    if (item.WC > this.lastId)
                    {
                        this.lastId = item.WC;
                    }
                    index++;
                }
            }
            return true;
        }

        /// <summary>
        /// lastId starts at 0 and is raised to the highest loaded id, so each record created here
        /// gets the next id after it.
        /// </summary>
        public QKH JB(string number, DateTime time, TimeSpan duration, RKH callType)
        {
            TXK item = new TXK(this.owner, number, time, duration, callType);
            item.WC = ++this.lastId;
            this.Add(item);
            return item;
        }

        /// <summary>
        /// Linear search on WC; the first match wins, and KBL.I is returned when nothing matches.
        /// </summary>
        public QKH UD(int id)
        {
            QKH result = KBL.I;
            foreach (QKH item in (IEnumerable<QKH>)this)
            {
                if (((BNH)item).WC == id)
                {
                    result = item;
                    break;
                }
            }
            return result;
        }

        public MMK LB(BKK callback, DKK itemHandler, object state)
        {
            throw new NotSupportedException();
        }

        public VJK OB
        {
            get
            {
                return VJK.F;
            }
        }

        public MMK LB(BKK callback, object state)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The explicit PKH members forward to the base list by position.
        /// </summary>
        void PKH.RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        QKH PKH.this[int index]
        {
            get { return base[index]; }
        }
    }
}
