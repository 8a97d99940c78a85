/*
 * Casts value to string; null passes through, and other types throw InvalidCastException.
 */
namespace A
{
    
    internal sealed class KWI
    {
        internal static string I(object value)
        {
            return (string)value;
        }
    }
}
