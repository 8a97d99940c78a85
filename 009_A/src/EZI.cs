/*
 * Returns value as a DUI, or null when value is null or another type.
 */
namespace A
{
    internal sealed class EZI
    {
        internal static DUI I(object value)
        {
            return (value as DUI);
        }
    }
}
