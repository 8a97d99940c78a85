/*
 * Returns value as an NSNotification, or null when it is anything else.
 */
using MonoMac.Foundation;
namespace A
{
    
    internal sealed class JXI
    {
        internal static NSNotification I(object value)
        {
            return (value as NSNotification);
        }
    }
}
