/*
 * Casts value to ZIH and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class QYI
    {
        internal static ZIH I(object value)
        {
            return (ZIH)value;
        }
    }
}
