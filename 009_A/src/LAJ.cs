/*
 * Casts an object to NSString; any other type throws InvalidCastException.
 */
using MonoMac.Foundation;
namespace A
{
    
    internal sealed class LAJ
    {
        internal static NSString I(object value)
        {
            return (NSString)value;
        }
    }
}
