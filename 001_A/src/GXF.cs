namespace A
{
    /// <summary>How a device is reached, as the native device manager reports it (DeviceConnectionCallback).</summary>
    internal enum GXF
    {
        None = 0,
        Usb = 1,
        Network = 2,
    }
}
