/*
 * Returns value as an NSWindow, or null when it is anything else.
 */
using MonoMac.AppKit;
namespace A
{
    
    internal sealed class KXI
    {
        internal static NSWindow I(object value)
        {
            return (value as NSWindow);
        }
    }
}
