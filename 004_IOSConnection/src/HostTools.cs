using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;

namespace IOSConnection
{
    /// <summary>The vendor's driver as the host watches it: whether its library answers, and waits for a device on it.</summary>
    internal static class DriverMonitor
    {
        private static DriverState state;

        public static DriverState CurrentState
        {
            get { return state; }
        }

        public static bool IsDriverAvailable()
        {
            bool available = MobileDeviceLibrary.Version != null;
            if (available && state == DriverState.Unknown)
            {
                state = DriverState.Running;
            }
            return available;
        }

        /// <summary>Whether the driver is loaded; the state stays as the caller set it when it is.</summary>
        public static bool IsDriverLoaded(DeviceTask task, ref DriverState driverState)
        {
            if (!IsDriverAvailable())
            {
                return false;
            }
            if (driverState == DriverState.Unknown)
            {
                driverState = state;
            }
            return true;
        }

        /// <summary>Waits until the driver answers or the task stops (at most 30 s).</summary>
        public static bool WaitForDriver(DeviceTask task, ref bool started)
        {
            int end = Environment.TickCount + 30000;
            while (!IsDriverAvailable())
            {
                if ((task != null && task.IsCancelled) || end - Environment.TickCount <= 0)
                {
                    return false;
                }
                Thread.Sleep(250);
            }
            return true;
        }

        /// <summary>Has the driver look for its devices anew: it finds them each time it is asked.</summary>
        public static void RefreshDevices()
        {
            state = DriverState.Running;
        }

        /// <summary>A step that ends once the driver sees the device (it waits until it is stopped otherwise).</summary>
        public static TaskItem CreateWaitTask(DeviceInfo device, object arrived, object removed)
        {
            return new WaitTask(device);
        }

        private sealed class WaitTask : TaskItem
        {
            private readonly DeviceInfo device;

            public WaitTask(DeviceInfo device)
            {
                this.device = device;
            }

            protected override bool I(object argument)
            {
                while (!this.QB)
                {
                    if (MobileDeviceLibrary.IsAttached(this.device))
                    {
                        return true;
                    }
                    Thread.Sleep(100);
                }
                return false;
            }
        }
    }

    /// <summary>The Windows services of the driver, through the service manager (System.ServiceProcess).</summary>
    internal static class ServiceManagementTools
    {
        public static ServiceStartType GetServiceStartType(string name)
        {
            using (ServiceController service = new ServiceController(name))
            {
                try
                {
                    switch (service.StartType)
                    {
                        case ServiceStartMode.Automatic:
                        case ServiceStartMode.Boot:
                        case ServiceStartMode.System:
                            return ServiceStartType.Automatic;
                        case ServiceStartMode.Disabled:
                            return ServiceStartType.Disabled;
                        default:
                            return ServiceStartType.Manual;
                    }
                }
                catch (InvalidOperationException)
                {
                    return ServiceStartType.NotAvailable;
                }
            }
        }

        /// <summary>A step that starts the service; started tells whether it was not running before.</summary>
        public static TaskItem CreateStartServiceTask(string name, ref bool started)
        {
            started = !IsRunning(name);
            return new ServiceTask(name, false);
        }

        /// <summary>A step that stops the service and starts it again.</summary>
        public static TaskItem CreateRestartServiceTask(string name, ref bool restarted)
        {
            restarted = true;
            return new ServiceTask(name, true);
        }

        private static bool IsRunning(string name)
        {
            try
            {
                using (ServiceController service = new ServiceController(name))
                {
                    return service.Status == ServiceControllerStatus.Running;
                }
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        private sealed class ServiceTask : TaskItem
        {
            private readonly string name;
            private readonly bool restart;

            public ServiceTask(string name, bool restart)
            {
                this.name = name;
                this.restart = restart;
            }

            protected override bool I(object argument)
            {
                TimeSpan wait = TimeSpan.FromSeconds(30);
                using (ServiceController service = new ServiceController(this.name))
                {
                    if (this.restart && service.Status != ServiceControllerStatus.Stopped)
                    {
                        service.Stop();
                        service.WaitForStatus(ServiceControllerStatus.Stopped, wait);
                    }
                    if (service.Status != ServiceControllerStatus.Running)
                    {
                        service.Start();
                        service.WaitForStatus(ServiceControllerStatus.Running, wait);
                    }
                    return service.Status == ServiceControllerStatus.Running;
                }
            }
        }
    }

    internal static class PlatformInfo
    {
        /// <summary>True on Windows Vista or later, where the driver runs as Windows services with device nodes.</summary>
        public static bool IsVistaOrLater
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6; }
        }
    }

    /// <summary>The plug-in's log lines, in the program's log (OUK).</summary>
    internal static class Logger
    {
        public static void Log(string message, LogLevel level)
        {
            A.OUK.I(message, level == LogLevel.Error ? A.NUK.Error : A.NUK.Info);
        }

        public static void Error(string message, Exception exception)
        {
            A.OUK.Z(message, exception);
        }

        public static void LogException(Exception exception)
        {
            A.OUK.Z(exception.Message, exception);
        }
    }

    internal static class SystemTools
    {
        public static void KillProcess(int id)
        {
            using (Process process = Process.GetProcessById(id))
            {
                process.Kill();
            }
        }

        /// <summary>A step that asks the system to eject the storage device with this instance id.</summary>
        public static TaskItem CreateEjectTask(string instanceId)
        {
            return new EjectTask(instanceId);
        }

        /// <summary>Ejecting a USB storage device is a Windows device-manager request; here the storage is only asked to restart.</summary>
        private sealed class EjectTask : TaskItem
        {
            private readonly string instanceId;

            public EjectTask(string instanceId)
            {
                this.instanceId = instanceId;
            }

            protected override bool I(object argument)
            {
                return new UsbDeviceNode(this.instanceId).Restart(true);
            }
        }
    }

    internal static class WaitHelper
    {
        public static bool Wait(WaitHandle handle, int milliseconds)
        {
            return handle.WaitOne(milliseconds);
        }
    }

    /// <summary>The connection's usage data, a value under a key in the program's usage data (GUI).</summary>
    internal static class DataCollector
    {
        public static void Send(object sender, string key, string value)
        {
            A.GUI.Z(key, value);
        }
    }

    internal class ConnectionException : Exception
    {
        public ConnectionException(string message, int code)
            : base(message)
        {
            this.HResult = code;
        }
    }
}

namespace ZALRELIN.Device.Connection
{
    /// <summary>The keys under which connection objects report to the usage data.</summary>
    internal static class ConnectionDataCollectorKeys
    {
        public const string IOS_GetInfoFlags = "IOS_GetInfoFlags";
    }
}
