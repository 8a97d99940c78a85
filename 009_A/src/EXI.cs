/*
 * Casts value to DOH and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class EXI
    {
        internal static DOH I(object value)
        {
            return (DOH)value;
        }
    }
}
