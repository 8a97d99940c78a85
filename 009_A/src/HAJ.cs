/*
 * Returns value as a YIH, or null when value is null or another type.
 */
namespace A
{
    internal sealed class HAJ
    {
        internal static YIH I(object value)
        {
            return (value as YIH);
        }
    }
}
