/*
 * Casts value to QJK and throws InvalidCastException when value holds another type.
 */
using System.Security;
namespace A
{
    internal sealed class SWI
    {
        internal static QJK I(object value)
        {
            return (QJK)value;
        }
    }
}
