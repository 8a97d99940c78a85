/*
 * Returns true when the two DateTimes have equal Ticks, whatever their DateTimeKind.
 */
using System;
namespace A
{
    
    internal sealed class QWI
    {
        internal static bool I(DateTime left, DateTime right)
        {
            return left == right;
        }
    }
}
