/*
 * Holds one static HSI reference, which stays null until some code assigns it.
 */
namespace A
{
    using MonoMac.AppKit;
    using MonoMac.Foundation;
    using System.Runtime.CompilerServices;
    
    
    internal sealed class HXI
    {
        internal static HSI I;
    }
}
