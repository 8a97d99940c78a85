/*
 * Allocates a string array of the given length with every slot null.
 */
namespace A
{
    
    internal sealed class OXI
    {
        internal static string[] I(int length)
        {
            return new string[length];
        }
    }
}
