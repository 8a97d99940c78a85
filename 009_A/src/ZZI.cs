/*
 * Casts value to GNH and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class ZZI
    {
        internal static GNH I(object value)
        {
            return (GNH)value;
        }
    }
}
