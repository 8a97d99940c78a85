/*
 * Returns value as an LMH, or null when value is null or another type.
 */
namespace A
{
    
    internal sealed class TXI
    {
        internal static LMH I(object value)
        {
            return (value as LMH);
        }
    }
}
