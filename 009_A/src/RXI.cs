/*
 * Returns value as an FVI, or null when value is null or another type.
 */
using System.Security;
namespace A
{
    internal sealed class RXI
    {
        internal static FVI I(object value)
        {
            return (value as FVI);
        }
    }
}
