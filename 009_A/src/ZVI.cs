/*
 * Casts value to EventHandler<ERI> and throws InvalidCastException for any other delegate type.
 */
using System;
namespace A
{
    internal sealed class ZVI
    {
        internal static EventHandler<ERI> I(object value)
        {
            return (EventHandler<ERI>)value;
        }
    }
}
