/*
 * Holds one static DOE reference, which stays null until some code assigns it.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    
    
    internal sealed class OWI
    {
        internal static DOE I;
    }
}
