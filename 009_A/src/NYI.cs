/*
 * Casts value to NNH and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class NYI
    {
        internal static NNH I(object value)
        {
            return (NNH)value;
        }
    }
}
