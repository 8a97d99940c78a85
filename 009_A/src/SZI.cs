/*
 * Casts value to ProgressChangedEventHandler; any other delegate type throws InvalidCastException.
 */
using System.ComponentModel;
namespace A
{
    
    internal sealed class SZI
    {
        internal static ProgressChangedEventHandler I(object value)
        {
            return (ProgressChangedEventHandler)value;
        }
    }
}
