/*
 * Holds one static DIH value, which keeps its default until assigned.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    
    
    internal sealed class CWI
    {
        internal static DIH I;
    }
}
