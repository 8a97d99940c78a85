namespace A
{
    using System;
    using ZALRELIN.Device.BlackBerry.Serialization;

    /// <summary>
    /// Wraps one MsgThreadRecord in AQ and owns the KIC list of its messages.
    /// </summary>
    internal class MIC : VVD<MsgThreadRecord>, OOH, XVD, ANH, YJK
    {
        private IIC owner;
        private KIC messages;
        private bool flag;

        /// <summary>
        ///     rim2sms初始化构造函数
        /// </summary>
        internal MIC(IIC owner, MsgThreadRecord record)
        {
            this.owner = owner;
            AQ = record;
            messages = new KIC(this);
        }

        /// <summary>
        /// Id may be replaced afterwards, since JIC.JB assigns its own counter value.
        /// </summary>
        internal MIC(IIC owner, int id, string[] numbers, DateTime time)
        {
            this.owner = owner;
            messages = new KIC(this);
            AQ.Id = id;
            AQ.Numbers = numbers;
            AQ.Time = OXK.I(time);
        }

        internal MIC(IIC owner, int id, string number, int contactId, string contactName, string snippet, DateTime time)
            : this(owner, id, number, contactId, contactName, snippet, time, false)
        {
        }

        /// <summary>
        /// A contact lookup runs only when no contact name is given and number is non-empty. A null
        /// lookup result leaves the arguments as passed.
        /// </summary>
        internal MIC(IIC owner, int id, string number, int contactId, string contactName, string snippet, DateTime time, bool flag)
        {
            this.owner = owner;
            this.flag = flag;
            messages = new KIC(this);
            AQ.Id = id;
            AQ.Snippet = snippet;
            AQ.Time = OXK.I(time);

            string name = contactName;
            if (string.IsNullOrEmpty(name))
            {
                if (!string.IsNullOrEmpty(number))
                {
                    FLH contact = owner.GZ.ZB.PO.XE(number);
                    if (contact != null)
                    {
                        contactId = contact.WC;
                        name = contact.NF;
                    }
                }
            }

            // Numbers always becomes a one-element array, holding null or empty when number is.
            AQ.Numbers = new string[] { number };
            AQ.DisplayName = name;
        }

        public override void YQ()
        {
            // Base work runs first, then changes on the message list are accepted.
            base.YQ();
            this.IT.AcceptChanges();
        }

        public MMK KB(BKK callback, object state)
        {
            return new GMK(false, callback, state);
        }

        public MMK LB(DKK callback, object state)
        {
            return new GMK(false, callback, state);
        }

        public ROH PM(string number, string content, SOH type, BKK callback, out MMK result)
        {
            result = null;
            return null;
        }

        internal IIC Owner
        {
            get { return owner; }
        }

        public int WC
        {
            get { return AQ.Id; }
            internal set { AQ.Id = value; }
        }

        public int DO
        {
            get { return AQ.MessageCount; }
            set { AQ.MessageCount = value; }
        }

        /// <summary>
        /// Stored count. KIC.GZ computes the live unread count from the messages.
        /// </summary>
        public int EO
        {
            get { return AQ.UnReadCount; }
            set { AQ.UnReadCount = value; }
        }

        public string FO
        {
            get { return AQ.Snippet; }
            set { AQ.Snippet = value; }
        }

        public DateTime WN
        {
            get { return OXK.Z(AQ.Time); }
            set { AQ.Time = OXK.I(value); }
        }

        public bool GO
        {
            get { return AQ.AllRead; }
            set { AQ.AllRead = value; }
        }

        public string[] HO
        {
            // Returns the stored array itself, so changes to it affect the record.
            get { return AQ.Numbers; }
        }

        public string IC
        {
            get { return AQ.DisplayName; }
        }

        public KIC IT
        {
            get { return messages; }
        }

        MOH OOH.IT
        {
            get { return messages; }
        }

        public bool GZ
        {
            get { return flag; }
        }

        public VOH[] IO
        {
            get { return null; }
        }

    }
}
