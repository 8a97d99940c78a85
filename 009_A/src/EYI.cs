/*
 * Allocates a zeroed int array of the given length; a negative length throws OverflowException.
 */
namespace A
{
    
    internal sealed class EYI
    {
        internal static int[] I(int length)
        {
            return new int[length];
        }
    }
}
