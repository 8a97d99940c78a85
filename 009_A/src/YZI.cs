/*
 * Holds one static INH value, which keeps its default until assigned.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    using System.Security;
    
    
    internal sealed class YZI
    {
        internal static INH I;
    }
}
