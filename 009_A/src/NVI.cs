/*
 * Returns true when the two strings differ by ordinal content; null differs from empty.
 */
namespace A
{
    
    internal sealed class NVI
    {
        internal static bool I(string left, string right)
        {
            return left != right;
        }
    }
}
