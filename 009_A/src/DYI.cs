/*
 * Returns true when left is equal to or later than right, comparing major, minor, build and
 * revision in turn; 1.2 ranks below 1.2.0 because an unset build counts as -1.
 */
using System;
namespace A
{
    
    internal sealed class DYI
    {
        internal static bool I(Version left, Version right)
        {
            return left >= right;
        }
    }
}
