/*
 * Holds one static JNC reference, which stays null until some code assigns it.
 */
namespace A
{
    using System.Net.Security;
    using System.Runtime.CompilerServices;
    
    
    internal sealed class GYI
    {
        internal static JNC I;
    }
}
