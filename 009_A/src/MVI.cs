/*
 * Casts value to EventHandler; a delegate of any other type throws InvalidCastException.
 */
using System;
using System.Security;
namespace A
{
    
    internal sealed class MVI
    {
        internal static EventHandler I(object value)
        {
            return (EventHandler)value;
        }
    }
}
