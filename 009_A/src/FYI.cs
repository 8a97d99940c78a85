/*
 * Returns value as a YBJ, or null when value is null or another type.
 */
namespace A
{
    internal sealed class FYI
    {
        internal static YBJ I(object value)
        {
            return (value as YBJ);
        }
    }
}
