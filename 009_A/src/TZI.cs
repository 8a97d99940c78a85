/*
 * Holds one static ZYJ value, which keeps its default until assigned.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    
    
    internal sealed class TZI
    {
        internal static ZYJ I;
    }
}
