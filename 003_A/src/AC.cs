namespace A
{
    /// <summary>
    /// Runs a shell command on the phone with the given serial, for the wipe (ShellCommand), and
    /// gives back what the phone printed. The phones here are stand-ins on the device bus.
    /// </summary>
    internal static class AC
    {
        internal static bool I(WMK operation, string command, string serial, ref string output)
        {
            return Devices.DeviceBus.Shell(serial, command, out output);
        }
    }
}
