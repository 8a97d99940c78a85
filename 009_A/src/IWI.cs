/*
 * Compares two strings by content with ordinal ==; two nulls count as equal.
 */
namespace A
{
    
    internal sealed class IWI
    {
        internal static bool I(string left, string right)
        {
            return left == right;
        }
    }
}
