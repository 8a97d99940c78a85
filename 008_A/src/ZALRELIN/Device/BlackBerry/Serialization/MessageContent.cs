namespace ZALRELIN.Device.BlackBerry.Serialization
{
    using System;
    using A;

    public class MessageContent
    {
        public MsgThreadRecord[] Threads;
    }
    /// <summary>
    /// Conversation record. MessageCount and UnReadCount are stored values, not computed from Items
    /// here.
    /// </summary>
    public class MsgThreadRecord : WVD
    {
        public int Id;
        public int MessageCount;
        public int UnReadCount;
        public bool AllRead;
        public string Snippet;
        public DateTime Time;
        public string[] Numbers;
        public string DisplayName;
        /// <summary>
        /// JIC.CP iterates Items for every loaded thread, so each thread needs a non-null array.
        /// </summary>
        public MsgItemRecord[] Items;
    }
    public class MsgItemRecord : WVD
    {
        public int Id;
        public string Content;
        public string Number;
        public SOH SmsType;
        public DateTime Time;
        public WOH SendState;
        /// <summary>
        /// ContactId is a string here, while CalllogRecord uses an int.
        /// </summary>
        public string ContactId;
        public int ThreadId;
        public bool Locked;
        public bool Read;
        public SmsAttachmentRecord[] Attachments;
    }
    /// <summary>
    /// Extends FileMediaRecord, so an attachment also carries file name, path, MIME type and
    /// thumbnail.
    /// </summary>
    public class SmsAttachmentRecord : FileMediaRecord
    {
        public long Id;
        public string Type;
    }
}
