/*
 * Converts a long to IntPtr; in a 32-bit process, values outside the Int32 range throw
 * OverflowException.
 */
using System;
using System.Security;
namespace A
{
    internal sealed class NAJ
    {
        internal static IntPtr I(long value)
        {
            return (IntPtr)value;
        }
    }
}
