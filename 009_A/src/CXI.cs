/*
 * Casts value to UJH and throws InvalidCastException on any other type.
 */
namespace A
{
    
    internal sealed class CXI
    {
        internal static UJH I(object value)
        {
            return (UJH)value;
        }
    }
}
