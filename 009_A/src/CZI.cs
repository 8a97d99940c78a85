/*
 * Casts value to YKH and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class CZI
    {
        internal static YKH I(object value)
        {
            return (YKH)value;
        }
    }
}
