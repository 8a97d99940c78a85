/*
 * Returns value as a DGE, or null when value is null or another type.
 */
namespace A
{
    
    internal sealed class LXI
    {
        internal static DGE I(object value)
        {
            return (value as DGE);
        }
    }
}
