/*
 * Turns an NSString into a managed string through NSString's explicit conversion operator.
 */
using System.Security;
using MonoMac.Foundation;
namespace A
{
    internal sealed class ZXI
    {
        internal static string I(NSString value)
        {
            return (string)value;
        }
    }
}
