/*
 * Returns value as an MRI, or null when value is null or another type.
 */
namespace A
{
    
    internal sealed class DWI
    {
        internal static MRI I(object value)
        {
            return (value as MRI);
        }
    }
}
