/*
 * Returns value as a UJK, or null when value is null or another type.
 */
namespace A
{
    
    internal sealed class BZI
    {
        internal static UJK I(object value)
        {
            return (value as UJK);
        }
    }
}
