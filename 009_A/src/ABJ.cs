/*
 * Holds one static byte array, which stays null until some code assigns it.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    using System.Security;
    
    
    internal sealed class ABJ
    {
        internal static byte[] I;
    }
}
