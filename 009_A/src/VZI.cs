/*
 * Holds one static OYH value, which keeps its default until assigned.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    using System.Security;
    
    
    internal sealed class VZI
    {
        internal static OYH I;
    }
}
