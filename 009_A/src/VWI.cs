/*
 * Casts value to the PRI delegate type and throws InvalidCastException for any other delegate.
 */
namespace A
{
    internal sealed class VWI
    {
        internal static PRI I(object value)
        {
            return (PRI)value;
        }
    }
}
