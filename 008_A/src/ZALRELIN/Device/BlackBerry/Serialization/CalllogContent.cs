namespace ZALRELIN.Device.BlackBerry.Serialization
{
    using System;
    using System.Xml.Serialization;
    using A;

    /// <summary>
    /// Root element holding every call log record.
    /// </summary>
    public class CalllogContent
    {
        public CalllogRecord[] Calllog;
    }

    /// <summary>
    /// One call log entry. Public fields become XML elements named after the fields.
    /// </summary>
    public class CalllogRecord : WVD
    {
        public int Id;
        public string Number;
        public DateTime Time;
        public double Duration;
        public RKH CallType;
        public int ContactId;
        public string ContactName;
        public bool Read;
    }
}
