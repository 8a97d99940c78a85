/*
 * Holds one static string, which stays null until some code assigns it.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    using System.Security;
    
    
    internal sealed class UWI
    {
        internal static string I;
    }
}
