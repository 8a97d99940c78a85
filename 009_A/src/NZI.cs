/*
 * Casts value to ROH and throws InvalidCastException when value holds another type.
 */
namespace A
{
    internal sealed class NZI
    {
        internal static ROH I(object value)
        {
            return (ROH)value;
        }
    }
}
