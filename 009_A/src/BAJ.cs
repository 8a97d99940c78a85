/*
 * Casts value to SNH and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class BAJ
    {
        internal static SNH I(object value)
        {
            return (SNH)value;
        }
    }
}
