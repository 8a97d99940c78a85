/*
 * Holds one static MNH value, which keeps its default until assigned.
 */
namespace A
{
    using System.Security;
    
    
    internal sealed class MYI
    {
        internal static MNH I;
    }
}
