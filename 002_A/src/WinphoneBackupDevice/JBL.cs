using System;

namespace WinphoneBackupDevice
{
    internal sealed class JBL
    {
        /// <summary>
        /// DateTime comparison uses only ticks and ignores Kind, so a UTC value and a local value
        /// with the same ticks count as equal. LCL behaves the same way.
        /// </summary>
        internal static bool I(DateTime left, DateTime right) { return left != right; }
    }
}
