using System;

namespace IOSConnection
{
    /// <summary>What a connection object finds of its device and driver (GetInfoFlags).</summary>
    [Flags]
    internal enum DeviceInfoFlags
    {
        None = 0,
        NodeFound = 1,
        NodeRunning = 2,
        DriverFound = 4,
        DriverInfoValid = 8,
    }

    /// <summary>How far an attach goes: find the device, pair with it, or pair and have it trust the computer.</summary>
    internal enum AttachMode
    {
        Detect,
        Pair,
        PairAndTrust,
    }

    [Flags]
    internal enum AttachOptions
    {
        None = 0,
    }

    /// <summary>Why a connection object is detached from its device.</summary>
    internal enum DetachReason
    {
        Removed,
        Restart,
    }

    internal enum PowerAction
    {
        Restart,
        EnterRecovery,
    }

    /// <summary>What the driver monitor last did to the driver's service.</summary>
    internal enum DriverState
    {
        Unknown,
        Running,
        Started,
        Restarted,
    }

    /// <summary>The mode a device is in: its normal system, recovery, or the firmware update mode (DFU).</summary>
    internal enum DeviceMode
    {
        Normal,
        Recovery,
        Dfu,
    }

    /// <summary>What a connection asks the user through its task (DeviceTask.Prompt).</summary>
    internal enum MessageId
    {
        Connected,
        Reconnect,
        Passcode,
        PairingRefused,
        Trust,
    }

    /// <summary>The last prompt shown for a connection (LastPrompt).</summary>
    internal enum UserPrompt
    {
        None,
        Reconnect,
        Passcode,
        Trust,
    }

    /// <summary>How the last action of a connection object ended.</summary>
    internal enum ActionStatus
    {
        Success,
        Failed,
        Cancelled,
    }

    /// <summary>What a connection object stops reacting to while an operation runs (BeginOperation).</summary>
    [Flags]
    internal enum SuspendFlags
    {
        None = 0,
        StateChanges = 1,
        All = StateChanges,
    }

    /// <summary>How a Windows service starts (ServiceManagementTools.GetServiceStartType).</summary>
    internal enum ServiceStartType
    {
        NotAvailable,
        Automatic,
        Manual,
        Disabled,
    }

    internal enum LogLevel
    {
        Debug,
        Info,
        Error,
    }
}
