namespace ZALRELIN.Device.BlackBerry.Serialization
{
    using A;

    /// <summary>
    /// Label record. Name and LabelName mirror the fields of the same names on contact properties.
    /// </summary>
    public class ContactPropertyLabelRecord : WVD
    {
        public int Id;
        public string Name;
        public string LabelName;
        public ALH LabelType;
        public ZKH Kind;
    }
}
