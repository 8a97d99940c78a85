/*
 * Returns value as a PTI, or null when value is null or another type.
 */
namespace A
{
    
    internal sealed class WYI
    {
        internal static PTI I(object value)
        {
            return (value as PTI);
        }
    }
}
