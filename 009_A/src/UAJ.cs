/*
 * Turns a managed string into an NSString through NSString's explicit conversion operator.
 */
using MonoMac.Foundation;
namespace A
{
    
    internal sealed class UAJ
    {
        internal static NSString I(string value)
        {
            return (NSString)value;
        }
    }
}
