/*
 * Returns value as a ZAL, or null when value is null or another type.
 */
namespace A
{
    
    internal sealed class CYI
    {
        internal static ZAL I(object value)
        {
            return (value as ZAL);
        }
    }
}
