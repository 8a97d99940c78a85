/*
 * Holds one static CBJ value, which keeps its default until assigned.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    using System.Security;
    
    
    internal sealed class VAJ
    {
        internal static CBJ I;
    }
}
