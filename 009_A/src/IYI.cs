/*
 * Returns value as a ZJK, or null when value is null or another type.
 */
using System.Xml.Serialization;
namespace A
{
    internal sealed class IYI
    {
        internal static ZJK I(object value)
        {
            return (value as ZJK);
        }
    }
}
