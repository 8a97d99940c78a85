/*
 * Casts value to FVI and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class QAJ
    {
        internal static FVI I(object value)
        {
            return (FVI)value;
        }
    }
}
