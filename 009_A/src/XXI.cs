/*
 * Casts value to DGE and throws InvalidCastException when value holds another type.
 */
using System.Security;
namespace A
{
    internal sealed class XXI
    {
        internal static DGE I(object value)
        {
            return (DGE)value;
        }
    }
}
