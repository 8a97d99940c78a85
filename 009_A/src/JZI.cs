/*
 * Returns value as an EUI, or null when value is null or another type.
 */
namespace A
{
    
    internal sealed class JZI
    {
        internal static EUI I(object value)
        {
            return (value as EUI);
        }
    }
}
