/*
 * Casts value to BOH and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class FXI
    {
        internal static BOH I(object value)
        {
            return (BOH)value;
        }
    }
}
