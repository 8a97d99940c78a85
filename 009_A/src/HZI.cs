/*
 * Returns value as a BUI, or null when value is null or another type.
 */
namespace A
{
    
    internal sealed class HZI
    {
        internal static BUI I(object value)
        {
            return (value as BUI);
        }
    }
}
