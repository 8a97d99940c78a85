/*
 * Casts value to ASI and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class GXI
    {
        internal static ASI I(object value)
        {
            return (ASI)value;
        }
    }
}
