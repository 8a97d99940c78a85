using A;

namespace WinphoneBackupDevice
{
    /// <summary>
    /// Gives the item handler carried as a task's argument, or null for anything else.
    /// </summary>
    internal sealed class FBL
    {
        internal static DKK I(object value) { return value as DKK; }
    }
}
