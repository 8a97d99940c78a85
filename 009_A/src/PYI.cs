/*
 * Returns value as an XJK, or null when value is null or another type.
 */
namespace A
{
    
    internal sealed class PYI
    {
        internal static XJK I(object value)
        {
            return (value as XJK);
        }
    }
}
