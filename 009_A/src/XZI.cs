/*
 * Holds one static DOH value, which keeps its default until assigned.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    
    
    internal sealed class XZI
    {
        internal static DOH I;
    }
}
