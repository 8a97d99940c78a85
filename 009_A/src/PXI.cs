/*
 * Casts value to HMB and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class PXI
    {
        internal static HMB I(object value)
        {
            return (HMB)value;
        }
    }
}
