/*
 * Casts value to TOH and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class OZI
    {
        internal static TOH I(object value)
        {
            return (TOH)value;
        }
    }
}
