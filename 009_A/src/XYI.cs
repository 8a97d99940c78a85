/*
 * Casts value to FLH and throws InvalidCastException when value holds another type.
 */
using System.Security;
namespace A
{
    internal sealed class XYI
    {
        internal static FLH I(object value)
        {
            return (FLH)value;
        }
    }
}
