/*
 * Returns value as a WMF, or null when value is null or another type.
 */
namespace A
{
    internal sealed class PVI
    {
        internal static WMF I(object value)
        {
            return (value as WMF);
        }
    }
}
