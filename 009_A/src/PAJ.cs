/*
 * Returns true when the two IntPtr values hold different addresses.
 */
using System;
using System.Security;
namespace A
{
    internal sealed class PAJ
    {
        internal static bool I(IntPtr left, IntPtr right)
        {
            return left != right;
        }
    }
}
