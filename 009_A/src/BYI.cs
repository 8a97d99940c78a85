/*
 * Returns true when the two NSString operands differ under the != operator.
 */
using MonoMac.Foundation;
namespace A
{
    
    internal sealed class BYI
    {
        internal static bool I(NSString left, NSString right)
        {
            return left != right;
        }
    }
}
