/*
 * Casts value to the NTI delegate type and throws InvalidCastException for any other delegate.
 */
namespace A
{
    
    internal sealed class RZI
    {
        internal static NTI I(object value)
        {
            return (NTI)value;
        }
    }
}
