/*
 * Casts value to AUI and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class HYI
    {
        internal static AUI I(object value)
        {
            return (AUI)value;
        }
    }
}
