/*
 * Holds one static JTI value, which keeps its default until assigned.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    using System.Security;
    
    
    internal sealed class SXI
    {
        internal static JTI I;
    }
}
