/*
 * Returns value as a PFE, or null when value is null or another type.
 */
namespace A
{
    internal sealed class EAJ
    {
        internal static PFE I(object value)
        {
            return (value as PFE);
        }
    }
}
