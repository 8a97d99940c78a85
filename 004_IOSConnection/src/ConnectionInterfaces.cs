namespace IOSConnection
{
    /// <summary>A device connection plug-in's object, as the host finds it (no members of its own).</summary>
    internal interface IConnectionObject
    {
    }

    /// <summary>A connection object that sets up its driver (PerformSetup).</summary>
    internal interface IConnectionSetup
    {
    }

    /// <summary>A connection object that attaches to its device (Attach).</summary>
    internal interface IConnectionAttach
    {
    }

    /// <summary>A connection object that tells of its driver (GetInfoFlags).</summary>
    internal interface IDriverInfoSource
    {
    }

    /// <summary>What a connection object's tasks ask of the host: whether a power action may go on, and a detach.</summary>
    internal interface IDeviceController
    {
        bool CanPerform(PowerAction action);

        bool Detach(DeviceTask task, DetachReason reason);
    }
}
