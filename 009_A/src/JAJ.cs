/*
 * Holds one static EKE value, which keeps its default until assigned.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    using System.Security;
    
    
    internal sealed class JAJ
    {
        internal static EKE I;
    }
}
