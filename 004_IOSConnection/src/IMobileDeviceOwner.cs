namespace IOSConnection
{
    /// <summary>
    /// Exposes the device handle so tasks can reach it from their owner.
    /// </summary>
    public interface IMobileDeviceOwner
    {
        MobileDevice MobileDevice
        {
            get;
        }
    }
}
