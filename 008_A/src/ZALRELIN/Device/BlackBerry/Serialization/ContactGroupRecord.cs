namespace ZALRELIN.Device.BlackBerry.Serialization
{
    using A;

    /// <summary>
    /// Contact group record, tied to an account through AccountName and AccountType.
    /// </summary>
    public class ContactGroupRecord : WVD
    {
        public int Id;
        public string Name;
        public string Note;
        public string AccountName;
        public string AccountType;
    }
}
