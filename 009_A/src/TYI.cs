/*
 * Returns true when left has more Ticks than right, whatever their DateTimeKind.
 */
using System;
namespace A
{
    
    internal sealed class TYI
    {
        internal static bool I(DateTime left, DateTime right)
        {
            return left > right;
        }
    }
}
