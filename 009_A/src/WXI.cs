/*
 * Casts value to LMH and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class WXI
    {
        internal static LMH I(object value)
        {
            return (LMH)value;
        }
    }
}
