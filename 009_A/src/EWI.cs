/*
 * Allocates an object array of the given length; a negative length throws OverflowException.
 */
namespace A
{
    
    internal sealed class EWI
    {
        internal static object[] I(int length)
        {
            return new object[length];
        }
    }
}
