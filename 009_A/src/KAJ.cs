/*
 * Casts value to EKE and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class KAJ
    {
        internal static EKE I(object value)
        {
            return (EKE)value;
        }
    }
}
