/*
 * Returns value as a VKH, or null when value is null or another type.
 */
namespace A
{
    
    internal sealed class YWI
    {
        internal static VKH I(object value)
        {
            return (value as VKH);
        }
    }
}
