/*
 * Subtracts right from left by Ticks, ignoring DateTimeKind; 09:00 minus 10:30 gives a negative
 * TimeSpan, -01:30.
 */
using System;
namespace A
{
    
    internal sealed class RWI
    {
        internal static TimeSpan I(DateTime left, DateTime right)
        {
            return left - right;
        }
    }
}
