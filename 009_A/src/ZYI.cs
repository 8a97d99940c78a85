/*
 * Holds one static PTI reference, which stays null until some code assigns it.
 */
namespace A
{
    using System.Xml.Serialization;
    
    
    internal sealed class ZYI
    {
        internal static PTI I;
    }
}
