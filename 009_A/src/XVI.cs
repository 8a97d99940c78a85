/*
 * Holds one static NSError reference, which stays null until assigned.
 */
namespace A
{
    using MonoMac.Foundation;
    using System.Runtime.CompilerServices;
    
    
    internal sealed class XVI
    {
        internal static NSError I;
    }
}
