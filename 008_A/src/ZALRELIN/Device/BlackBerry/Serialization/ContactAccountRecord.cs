namespace ZALRELIN.Device.BlackBerry.Serialization
{
    using A;

    /// <summary>
    /// Account record. Name and Type pair up like AccountName and AccountType on contacts and
    /// groups.
    /// </summary>
    public class ContactAccountRecord : WVD
    {
        public string Name;
        public string Type;
        public SLH Kind;
        public bool CanAdd;
    }
}
