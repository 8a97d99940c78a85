/*
 * Holds one static NSAlert reference, which stays null until assigned.
 */
namespace A
{
    using MonoMac.AppKit;
    using System.Runtime.CompilerServices;
    
    
    internal sealed class LVI
    {
        internal static NSAlert I;
    }
}
