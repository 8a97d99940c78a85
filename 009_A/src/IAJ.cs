/*
 * Casts value to RNH and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class IAJ
    {
        internal static RNH I(object value)
        {
            return (RNH)value;
        }
    }
}
