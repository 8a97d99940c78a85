/*
 * Returns value as a DTI, or null when value is null or another type.
 */
namespace A
{
    
    internal sealed class KZI
    {
        internal static DTI I(object value)
        {
            return (value as DTI);
        }
    }
}
