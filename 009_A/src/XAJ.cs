/*
 * Returns value as a WTI, or null when value is null or another type.
 */
namespace A
{
    internal sealed class XAJ
    {
        internal static WTI I(object value)
        {
            return (value as WTI);
        }
    }
}
