/*
 * Casts value to CRI and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class FWI
    {
        internal static CRI I(object value)
        {
            return (CRI)value;
        }
    }
}
