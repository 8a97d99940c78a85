/*
 * Returns value as a TJK, or null when value is null or another type.
 */
namespace A
{
    
    internal sealed class FZI
    {
        internal static TJK I(object value)
        {
            return (value as TJK);
        }
    }
}
