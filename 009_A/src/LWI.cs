/*
 * Casts value to an SKE array and throws InvalidCastException on any other type.
 */
namespace A
{
    
    internal sealed class LWI
    {
        internal static SKE[] I(object value)
        {
            return (SKE[])value;
        }
    }
}
