/*
 * Holds one static NSWindow reference, which stays null until assigned.
 */
namespace A
{
    using MonoMac.AppKit;
    using System.Runtime.CompilerServices;
    
    
    internal sealed class TVI
    {
        internal static NSWindow I;
    }
}
