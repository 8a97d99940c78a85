/*
 * Holds one static XJK reference, which stays null until some code assigns it.
 */
namespace A
{
    using System.Xml.Serialization;
    
    
    internal sealed class OYI
    {
        internal static XJK I;
    }
}
