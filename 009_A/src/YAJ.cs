/*
 * Holds one static MemoryStream, which stays null until some code assigns it.
 */
namespace A
{
    using System.IO;
    using System.Runtime.CompilerServices;
    
    
    internal sealed class YAJ
    {
        internal static MemoryStream I;
    }
}
