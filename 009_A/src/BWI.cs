/*
 * Holds one static LMH reference, which stays null until some code assigns it.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    using System.Security;
    
    
    internal sealed class BWI
    {
        internal static LMH I;
    }
}
