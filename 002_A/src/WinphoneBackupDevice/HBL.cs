namespace WinphoneBackupDevice
{
    internal sealed class HBL
    {
        /// <summary>
        /// String + treats null operands as empty, so the result is never null. IBL and MDL behave
        /// the same way.
        /// </summary>
        internal static string I(string first, string second, string third) { return first + second + third; }
    }
}
