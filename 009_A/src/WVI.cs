/*
 * Returns value as a string, or null when value is not a string.
 */
namespace A
{
    
    internal sealed class WVI
    {
        internal static string I(object value)
        {
            return (value as string);
        }
    }
}
