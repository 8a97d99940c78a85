/*
 * Holds one static PRI delegate; null there means no handler is set.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    
    
    internal sealed class XWI
    {
        internal static PRI I;
    }
}
