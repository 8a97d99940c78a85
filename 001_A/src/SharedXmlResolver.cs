using System.Xml;

namespace A
{
    /// <summary>
    /// Every reader of this slot gets the same XmlResolver instance; it starts null.
    /// </summary>
    internal sealed class SharedXmlResolver
    {
        internal static XmlResolver Value;
    }
}
