namespace WinphoneBackupDevice
{
    internal sealed class IBL
    {
        internal static string I(string first, string second) { return first + second; }
    }
}
