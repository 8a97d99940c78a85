/*
 * Holds one static SNH value, which keeps its default until assigned.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    using System.Security;
    
    
    internal sealed class FAJ
    {
        internal static SNH I;
    }
}
