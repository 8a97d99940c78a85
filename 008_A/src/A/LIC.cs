namespace A
{
    using System;
    using ZALRELIN.Device.BlackBerry.Serialization;

    /// <summary>
    ///     短信序列化实体类
    /// </summary>
    internal class LIC : VVD<MsgItemRecord>, ROH, QOH, XVD, ANH, YJK
    {
        private MIC thread;

        internal LIC(MIC thread)
        {
            this.thread = thread;
            // ThreadId is copied once. If the thread id changes later, it keeps the old value
            // while ZN follows the thread.
            AQ.ThreadId = thread.WC;
        }

        internal LIC(MIC thread, string number, string content, SOH type)
        {
            this.thread = thread;
            AQ.Number = number;
            AQ.Content = content;
            AQ.SmsType = type;
            AQ.ThreadId = thread.WC;
        }

        internal LIC(MIC thread, MsgItemRecord record)
        {
            this.thread = thread;
            // The record's own Id and ThreadId are kept as they are. Nothing is reset from the
            // thread.
            AQ = record;
        }

        public MMK LB(DKK callback, object state)
        {
            return new GMK(false, callback, state);
        }

        /// <summary>
        ///     消息编号
        /// </summary>
        public int WC
        {
            get { return AQ.Id; }
            internal set { AQ.Id = value; }
        }

        /// <summary>
        ///     手机号
        /// </summary>
        public string SN
        {
            get { return AQ.Number; }
            set { AQ.Number = value; }
        }

        /// <summary>
        ///     消息内容
        /// </summary>
        public string UN
        {
            get { return AQ.Content; }
            set { AQ.Content = value; }
        }

        /// <summary>
        ///     消息类型
        /// </summary>
        public SOH VN
        {
            get { return AQ.SmsType; }
            set { AQ.SmsType = value; }
        }

        /// <summary>
        ///     消息时间
        /// </summary>
        public DateTime WN
        {
            // Time is passed through OXK.Z on read and OXK.I on write, so AQ.Time never holds the
            // raw value given to the setter.
            get { return OXK.Z(AQ.Time); }
            set { AQ.Time = OXK.I(value); }
        }

        /// <summary>
        ///     发送状态
        /// </summary>
        public WOH XN
        {
            get { return AQ.SendState; }
            set { AQ.SendState = value; }
        }

        /// <summary>
        ///     联系人编号
        /// </summary>
        public string YN
        {
            get { return AQ.ContactId; }
            set { AQ.ContactId = value; }
        }

        /// <summary>
        ///     会话编号
        /// </summary>
        public int ZN
        {
            // Live id of the owning thread, or 0 without one. It may differ from the stored
            // ThreadId.
            get { return thread != null ? thread.WC : 0; }
        }

        /// <summary>
        ///     是否保护
        /// </summary>
        public bool AO
        {
            get { return AQ.Locked; }
            set { AQ.Locked = value; }
        }

        /// <summary>
        ///     是否已读
        /// </summary>
        public bool BO
        {
            get { return AQ.Read; }
            set { AQ.Read = value; }
        }

        public UOH GT
        {
            get { return null; }
        }

        public string TN
        {
            get { return string.Empty; }
            // The record keeps no subject, so a subject given is not kept.
            set { }
        }
    }
}
