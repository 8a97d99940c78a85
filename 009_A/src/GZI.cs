/*
 * Returns value as an ETI, or null when value is null or another type.
 */
namespace A
{
    internal sealed class GZI
    {
        internal static ETI I(object value)
        {
            return (value as ETI);
        }
    }
}
