/*
 * Holds one static object reference, which stays null until assigned.
 */
namespace A
{
    using System.Runtime.CompilerServices;
    
    
    internal sealed class VVI
    {
        internal static object I;
    }
}
