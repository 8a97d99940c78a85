/*
 * Holds one static QLH reference, which stays null until some code assigns it.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    
    
    internal sealed class AZI
    {
        internal static QLH I;
    }
}
