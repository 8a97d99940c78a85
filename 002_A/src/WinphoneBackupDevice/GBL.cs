namespace WinphoneBackupDevice
{
    /// <summary>
    /// The state the device's own sub-tasks pass (006_A's twin: TaskOwner.Default). Nothing assigns
    /// it, so it is null.
    /// </summary>
    internal sealed class GBL
    {
        internal static object I;
    }
}
