using System.Diagnostics;

namespace IOSConnection
{
    /// <summary>
    /// Handles a device that enumerates as USB storage instead of as a mobile device.
    /// </summary>
    internal class MassStorageConnection : ConnectionObjectBase
    {
        public MassStorageConnection(MobileConnectionData connectionData) : base(connectionData)
        {
        }

        /// <summary>
        /// NodeRunning only when both the USB node and the service node report no problem. Unless
        /// the last action succeeded, all four flags are reported.
        /// </summary>
        public override DeviceInfoFlags GetInfoFlags()
        {
            if (base.ActionStatus == ActionStatus.Success)
            {
                DeviceInfoFlags flags = 0;
                DeviceNode serviceNode = base.ConnectionData.GetServiceNode();
                if (serviceNode != null)
                {
                    flags |= DeviceInfoFlags.NodeFound;
                    if (base.ConnectionData.UsbNode.Status == ZALRELIN.Device.DeviceNodeStatus.NoProblem)
                    {
                        if (serviceNode.Status == ZALRELIN.Device.DeviceNodeStatus.NoProblem)
                        {
                            flags |= DeviceInfoFlags.NodeRunning;
                        }
                    }
                }
                flags |= DeviceInfoFlags.DriverFound;
                flags |= DeviceInfoFlags.DriverInfoValid;
                return flags;
            }
            return (DeviceInfoFlags.NodeRunning | DeviceInfoFlags.NodeFound
                    | DeviceInfoFlags.DriverFound | DeviceInfoFlags.DriverInfoValid);
        }

        /// <summary>
        /// USB class 8, subclass 6, protocol 80 (0x50) is mass storage with the SCSI command set
        /// over bulk-only transport.
        /// </summary>
        public bool IsMassStorage(DeviceNode node)
        {
            bool result;
            if (node.ClassCode == 8 && node.SubClassCode == 6)
            {
                result = node.ProtocolCode == 80;
            }
            else
            {
                result = false;
            }
            return result;
        }

        public void KillProcesses(string processName)
        {
            Logger.Log(StringTable.Get(480) + processName, LogLevel.Debug);
            Process[] processes = Process.GetProcessesByName(processName);
            foreach (Process process in processes)
            {
                Logger.Log(StringTable.Get(521) + process.ProcessName, LogLevel.Debug);
                SystemTools.KillProcess(process.Id);
            }
        }

        /// <summary>
        /// For a storage child about to be removed: kills the named processes, waits 1 s, then
        /// restarts the USB node so it enumerates again.
        /// </summary>
        protected override bool Attach(DeviceTask task, AttachMode mode, AttachOptions options)
        {
            DeviceNode usbNode = base.ConnectionData.UsbNode;
            foreach (DeviceNode child in usbNode.Children)
            {
                if (child.Status == ZALRELIN.Device.DeviceNodeStatus.WillBeRemoved)
                {
                    if (IsMassStorage(child))
                    {
                        KillProcesses(StringTable.Get(550));
                        TaskItem ejectTask = SystemTools.CreateEjectTask(child.InstanceId);
                        task.Sleep(1000);
                        usbNode.Restart(true);
                        break;
                    }
                }
            }
            // Loops until the node is healthy or the wait returns false.
            while (usbNode.Status != ZALRELIN.Device.DeviceNodeStatus.NoProblem
                   && WaitHelper.Wait(base.ConnectionData.NodeChangedEvent, 500))
            {
                task.Sleep(10);
            }
            return usbNode.Status == ZALRELIN.Device.DeviceNodeStatus.NoProblem;
        }
    }
}
