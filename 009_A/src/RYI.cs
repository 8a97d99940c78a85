/*
 * Casts value to UVD and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class RYI
    {
        internal static UVD I(object value)
        {
            return (UVD)value;
        }
    }
}
