/*
 * Holds one static NSString reference, which stays null until assigned.
 */
namespace A
{
    using MonoMac.Foundation;
    using System.Runtime.CompilerServices;
    
    
    internal sealed class AYI
    {
        internal static NSString I;
    }
}
