/*
 * Returns value as a CRI, or null when value is null or another type.
 */
namespace A
{
    
    internal sealed class GWI
    {
        internal static CRI I(object value)
        {
            return (value as CRI);
        }
    }
}
