/*
 * Returns value as a YMH, or null when value is null or another type.
 */
using System.Xml.Serialization;
namespace A
{
    
    internal sealed class IXI
    {
        internal static YMH I(object value)
        {
            return (value as YMH);
        }
    }
}
