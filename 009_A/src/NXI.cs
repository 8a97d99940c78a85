/*
 * Returns true when the two DateTimes differ in Ticks; DateTimeKind is ignored.
 */
using System;
namespace A
{
    
    internal sealed class NXI
    {
        internal static bool I(DateTime left, DateTime right)
        {
            return left != right;
        }
    }
}
