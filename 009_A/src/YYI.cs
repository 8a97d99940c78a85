/*
 * Holds one static FLH value, which keeps its default until assigned.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    using System.Security;
    
    
    internal sealed class YYI
    {
        internal static FLH I;
    }
}
