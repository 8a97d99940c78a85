/*
 * Holds one static WTI reference, which stays null until some code assigns it.
 */
namespace A
{
    using System.Security.Authentication;
    
    
    internal sealed class PZI
    {
        internal static WTI I;
    }
}
