/*
 * Returns value as an ATI, or null when value is null or another type.
 */
namespace A
{
    internal sealed class LZI
    {
        internal static ATI I(object value)
        {
            return (value as ATI);
        }
    }
}
