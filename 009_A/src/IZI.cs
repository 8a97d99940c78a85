/*
 * Returns value as a BTI, or null when value is null or another type.
 */
namespace A
{
    
    internal sealed class IZI
    {
        internal static BTI I(object value)
        {
            return (value as BTI);
        }
    }
}
