/*
 * Casts value to YIH and throws InvalidCastException when value holds another type.
 */
namespace A
{
    
    internal sealed class GAJ
    {
        internal static YIH I(object value)
        {
            return (YIH)value;
        }
    }
}
