/*
 * Returns value as an MMH, or null when value is null or another type.
 */
namespace A
{
    
    internal sealed class DZI
    {
        internal static MMH I(object value)
        {
            return (value as MMH);
        }
    }
}
