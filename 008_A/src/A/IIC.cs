namespace A
{
    using System.Collections.Generic;

    /// <summary>
    /// Message store of one device. Owns the thread list.
    /// </summary>
    internal class IIC : JOH
    {
        private KHC device;
        private const POH br = (POH)50;
        private JIC threads;

        public IIC(KHC device)
        {
            this.device = device;
            threads = new JIC(this);
        }

        public event KOH YM;

        public ROH PM(string number, string content, SOH type, BKK callback, out MMK result)
        {
            result = null;
            return null;
        }

        /// <summary>
        /// The handler is copied first, so a handler removed between the check and the call cannot
        /// cause a null call.
        /// </summary>
        internal void OnYM(LOH e)
        {
            KOH handler = YM;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Only empties the thread list. It does not reload from the device.
        /// </summary>
        public MMK AB(BKK callback, object state)
        {
            threads.ListClear();
            return new GMK(true, callback, state);
        }

        /// <summary>
        /// Messages currently held in memory across all threads; threads with 3 and 4 messages give
        /// 7. The stored MessageCount fields are not used.
        /// </summary>
        public int TM
        {
            get
            {
                int count = 0;
                // Every element is cast to MIC, so the list must contain only MIC threads.
                foreach (MIC thread in (IEnumerable<OOH>)threads)
                {
                    count += thread.IT.Count;
                }
                return count;
            }
        }

        public KHC GZ
        {
            get { return device; }
        }

        NOH JOH.ET
        {
            get { return threads; }
        }

        public JIC ET
        {
            get { return threads; }
        }

        MOH JOH.FT
        {
            get { return null; }
        }

        public POH IB
        {
            get { return br; }
        }
    }
}
