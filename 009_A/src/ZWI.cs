/*
 * Allocates an OOH array of the given length; a negative length throws OverflowException.
 */
namespace A
{
    
    internal sealed class ZWI
    {
        internal static OOH[] I(int length)
        {
            return new OOH[length];
        }
    }
}
