namespace A
{
    /// <summary>
    /// I has the handler called with each message of that name the phone sends.
    /// </summary>
    public interface MessageSubscriptions
    {
        void I(string name, System.Action<object, System.Xml.XmlElement> handler);
    }
}
