/*
 * Allocates a char array of the given length, filled with '\0'; a negative length throws
 * OverflowException.
 */
namespace A
{
    
    internal sealed class NWI
    {
        internal static char[] I(int length)
        {
            return new char[length];
        }
    }
}
