/*
 * Holds one static MMK value, which keeps its default until assigned.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    
    
    internal sealed class UVI
    {
        internal static MMK I;
    }
}
