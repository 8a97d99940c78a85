/*
 * Casts value to XVD and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class UZI
    {
        internal static XVD I(object value)
        {
            return (XVD)value;
        }
    }
}
