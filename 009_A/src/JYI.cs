/*
 * Casts value to XNH and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class JYI
    {
        internal static XNH I(object value)
        {
            return (XNH)value;
        }
    }
}
