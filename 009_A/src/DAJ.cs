/*
 * Holds one static Stream reference, which stays null until some code assigns it.
 */
namespace A
{
    using System.IO;
    using System.Runtime.CompilerServices;
    
    
    internal sealed class DAJ
    {
        internal static Stream I;
    }
}
