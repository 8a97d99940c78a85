/*
 * Casts value to MNH and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class LYI
    {
        internal static MNH I(object value)
        {
            return (MNH)value;
        }
    }
}
