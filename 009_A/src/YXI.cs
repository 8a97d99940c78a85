/*
 * Holds one static DGE reference, which stays null until some code assigns it.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    using System.Security;
    
    
    internal sealed class YXI
    {
        internal static DGE I;
    }
}
