/*
 * Returns value as a CKH, or null when value is null or another type.
 */
namespace A
{
    internal sealed class BXI
    {
        internal static CKH I(object value)
        {
            return (value as CKH);
        }
    }
}
