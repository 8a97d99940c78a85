/*
 * Holds one static LNH value, which keeps its default until assigned.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    using System.Security;
    
    
    internal sealed class KYI
    {
        internal static LNH I;
    }
}
