/*
 * Casts value to OOH and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class MZI
    {
        internal static OOH I(object value)
        {
            return (OOH)value;
        }
    }
}
