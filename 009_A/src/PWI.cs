/*
 * Casts value to EventHandler<ARI> and throws InvalidCastException for any other delegate type.
 */
using System;
namespace A
{
    
    internal sealed class PWI
    {
        internal static EventHandler<ARI> I(object value)
        {
            return (EventHandler<ARI>)value;
        }
    }
}
