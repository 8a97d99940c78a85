#region Using Directives

using System;
using System.ComponentModel.Design;
using System.Globalization;
using System.ServiceProcess;

#endregion

namespace IOSConnection
{
    /// <summary>
    /// Connection object for iOS devices: sets up the mobile device driver service,
    /// pairs with the device and performs power actions on it.
    /// </summary>
    internal class Service : ConnectionObjectBase, IConnectionObject, IMobileDeviceOwner, IDisposable, IServiceProvider, IServiceContainer, IDriverInfoSource, IConnectionSetup, IConnectionAttach
    {
        private MobileDevice mobileDevice;

        private bool driverAvailable;

        private DriverState driverState;

        private bool driverInfoComplete;

        private bool deviceReset;

        private const string AppleMobileDeviceName = "Apple Mobile Device";

        private const string AppleMobileDeviceServiceName = "Apple Mobile Device Service";

        private string amdServiceName;

        private string amwsServiceName;

        /// <summary>
        /// The connection object of the phone the host hands in: its mode comes from the USB node,
        /// its device handle from the driver library, whose connection changes it follows.
        /// </summary>
        public Service(MobileConnectionData connectionData) : base(connectionData)
        {
            this.GetAMDConnectionData(connectionData);
            this.mobileDevice = new MobileDevice(connectionData.WC);
            this.mobileDevice.ConnectionChanged += this.OnConnectionChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                mobileDevice.Dispose();
            }
            
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Derives the device mode from the USB product ID. Without a USB node the mode keeps its
        /// previous value.
        /// </summary>
        private void GetAMDConnectionData(MobileConnectionData connectionData)
        {
            UsbDeviceNode deviceNode = connectionData.UsbNode;
            if (deviceNode != null)
            {
                int productId = deviceNode.ProductId;
                switch (productId)
                {
                case 0x1280:
                case 0x1281:
                case 0x1282:
                case 0x1283:
                    connectionData.DeviceMode = DeviceMode.Recovery;
                    break;
                case 0x1222:
                case 0x1227:
                    connectionData.DeviceMode = DeviceMode.Dfu;
                    break;
                default:
                    connectionData.DeviceMode = DeviceMode.Normal;
                    break;
                }
            }
            
            // Only recovery and DFU devices need the vendor ID read from the hardware ID.
            if (deviceNode != null && connectionData.DeviceMode != DeviceMode.Normal)
            {
                ulong vid;
                string driverDesc;
                this.GetServiceVendorInfo(deviceNode.HardwareId, out vid, out driverDesc);
                connectionData.VendorId = vid;
            }
        }
        
        /// <summary>
        /// Scans a space-separated hardware ID for a "vid_" token. For example, "vid_1234" gives
        /// vid 0x1234 (4660). A token that fails to parse leaves vid 0, and with several "vid_"
        /// tokens the last one wins. With no match, vid stays 0 and driverDesc stays empty.
        /// </summary>
        private void GetServiceVendorInfo(string deviceHardwareId, out ulong vid, out string driverDesc)
        {
            vid = (ulong)0;
            driverDesc = string.Empty;
            
            string[] field = deviceHardwareId.Split(new[] { ' ' });
            
            foreach (string component in field)
            {
                if (component.StartsWith("vid_", StringComparison.InvariantCultureIgnoreCase))
                {
                    bool isParsed = ulong.TryParse(component.Substring("vid_".Length), 
                                                   NumberStyles.HexNumber, 
                                                   CultureInfo.InvariantCulture, 
                                                   out vid);
                }
                else if (component.StartsWith("& DESC_", StringComparison.InvariantCultureIgnoreCase))
                {
                    string valueStr = component.Substring("vid_".Length).TrimStart('[').TrimEnd(']');
                    driverDesc = valueStr;
                }
            }
        }
        
        /// <summary>
        /// A connect clears the base state and re-reads details only for a normal-mode device whose
        /// info changed. A disconnect is reported only while attached, so a device never attached
        /// raises no state change.
        /// </summary>
        private void OnConnectionChanged(object sender, DeviceConnectionEventArgs e)
        {
            if (e.IsConnected)
            {
                base.ResetState();
                DeviceInfo info = this.mobileDevice.Info;
                if (ConnectionData.DeviceMode == DeviceMode.Normal)
                {
                    if (info.HasChanged())
                    {
                        UpdateDeviceInfo(null);
                    }
                }
            }
            else if (base.IsAttached)
            {
                base.ConnectionState = DeviceConnectionState.Disconnected;
                OnStateChanged(EventArgs.Empty);
            }
        }
        
        private bool CheckJailbrokenDevices()
        {
            bool result = true;
            return result;
        }

        /// <summary>
        /// Unless the last action succeeded, all four flags are reported as if healthy. On Vista or
        /// later, NodeRunning is withheld when the service node, or for a non-normal device the USB
        /// node, is in a failed install or load state.
        /// </summary>
        public override DeviceInfoFlags GetInfoFlags() 
        {
            if (base.ActionStatus == ActionStatus.Success)
            {
                DeviceInfoFlags flags = DeviceInfoFlags.NodeFound;

                if (PlatformInfo.IsVistaOrLater)
                {
                    DeviceNode node = this.ConnectionData.GetServiceNode();
                    if (node != null)
                    {
                        switch (node.Status)
                        {
                        case ZALRELIN.Device.DeviceNodeStatus.Reinstall:
                        case ZALRELIN.Device.DeviceNodeStatus.NotConfigured:
                        case ZALRELIN.Device.DeviceNodeStatus.FailedInstall:
                        case ZALRELIN.Device.DeviceNodeStatus.UnsignedDriver:
                        case ZALRELIN.Device.DeviceNodeStatus.DriverFailedLoad:
                            break;
                        default:
                            flags |= DeviceInfoFlags.NodeRunning;
                            break;
                        }
                    }
                    else if (ConnectionData.DeviceMode != DeviceMode.Normal)
                    {
                        UsbDeviceNode connectedNode = ConnectionData.UsbNode;
                        if (connectedNode != null)
                        {
                            switch (ConnectionData.UsbNode.Status)
                            {
                                case ZALRELIN.Device.DeviceNodeStatus.Reinstall:
                                case ZALRELIN.Device.DeviceNodeStatus.NotConfigured:
                                case ZALRELIN.Device.DeviceNodeStatus.FailedInstall:
                                case ZALRELIN.Device.DeviceNodeStatus.UnsignedDriver:
                                case ZALRELIN.Device.DeviceNodeStatus.DriverFailedLoad:
                                    break;
                                default:
                                    flags |= DeviceInfoFlags.NodeRunning;
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    // Before Vista no node status is consulted, so the node is taken as running.
                    flags |= DeviceInfoFlags.NodeRunning;
                }
                
                // From library version 12.1 the two candidate service names come from the string
                // table.
                if (MobileDeviceLibrary.Version.CompareTo(new Version(12, 1)) >= 0)
                {
                    this.amdServiceName = StringTable.Get(23);
                    this.amwsServiceName = StringTable.Get(78);
                }
                
                // DriverFound is set here whether or not either service probe below succeeds.
                flags |= DeviceInfoFlags.DriverFound;
                
                // either AMD or AMW will be on the device
                if (!DriverMonitor.IsDriverLoaded(null, ref driverState))
                {
                    // If only the second service exists, the names are swapped. Later start and
                    // restart attempts then try the installed one first.
                    if (!TryGetAMD(amdServiceName, ref flags))
                    {
                        if (TryGetAMD(amwsServiceName, ref flags))
                        {
                            string tmpServiceName = amdServiceName;
                            amdServiceName = amwsServiceName;
                            amwsServiceName = tmpServiceName;
                        }
                    }
                }
                
                flags |= DeviceInfoFlags.DriverInfoValid;

                DataCollector.Send(this,
                                   ZALRELIN.Device.Connection.ConnectionDataCollectorKeys.IOS_GetInfoFlags,
                                   flags.ToString());
                
                return flags;
            }
            return (DeviceInfoFlags.NodeRunning | DeviceInfoFlags.NodeFound 
                    | DeviceInfoFlags.DriverFound | DeviceInfoFlags.DriverInfoValid);
        }
        
        /// <summary>
        /// Probe that discards the flags, for callers that only need presence.
        /// </summary>
        private bool TryGetAMD(string serviceName)
        {
            DeviceInfoFlags flags = 0;
            return TryGetAMD(serviceName, ref flags);
        }
        
        /// <summary>
        /// True only on Vista or later for a service that exists and is not disabled. Reading
        /// Status throws for a missing service, and the catch turns that into false. Success also
        /// sets driverAvailable.
        /// </summary>
        private bool TryGetAMD(string serviceName, ref DeviceInfoFlags flags)
        {
            if (PlatformInfo.IsVistaOrLater)
            {
                try
                {
                    ServiceStartType startType = ServiceManagementTools.GetServiceStartType(serviceName);
                    if (startType != ServiceStartType.NotAvailable)
                    {
                        if (startType != ServiceStartType.Disabled)
                        {
                            using (ServiceController service = new ServiceController(serviceName))
                            {
                                ServiceControllerStatus status = service.Status;
                            }

                            flags |= DeviceInfoFlags.DriverFound;
                            driverAvailable = true;
                            return true;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return false;
        }
        
        public override bool PerformSetup(DeviceTask task, bool forceReload)
        {
            // The base result is not used; the return value comes from the driver setup alone.
            bool result = base.PerformSetup(task, forceReload);
            return SetupDriver(task, false);
        }
        
        /// <summary>
        /// Escalates in stages: check whether the driver is already available, else start the
        /// service and wait for the load, else restart the service and wait. The closing
        /// availability check decides the final result.
        /// </summary>
        private bool SetupDriver(DeviceTask task, bool restartService)
        {
            bool serviceStarted = false;
            bool result = DriverMonitor.IsDriverAvailable();
            driverState = DriverMonitor.CurrentState;
            
            if (!result)
            {
                result = StartDriverService(task, out serviceStarted);
                if (result)
                {
                    driverState = DriverState.Started;
                    result = DriverMonitor.IsDriverLoaded(task, ref driverState);
                }
            }
            
            if (!result)
            {
                bool restarted = RestartDriverService(task);
                result = DriverMonitor.WaitForDriver(task, ref serviceStarted);
                if (result)
                {
                    driverState = DriverState.Restarted;
                }
            }
            
            if (result)
            {
                DeviceInfoFlags allFlags = DeviceInfoFlags.NodeRunning | DeviceInfoFlags.NodeFound
                                           | DeviceInfoFlags.DriverFound | DeviceInfoFlags.DriverInfoValid;
                driverInfoComplete = (GetInfoFlags() & allFlags) == allFlags;
                if (!task.IsCancelled && driverInfoComplete)
                {
                    // Parsed as (serviceStarted && Started) || restartService. The device is reset
                    // when this call started the service fresh, or when the caller forces it, so
                    // it enumerates under the running service.
                    if (serviceStarted && driverState == DriverState.Started || restartService)
                    {
                        DriverMonitor.RefreshDevices();
                        if (task.Execute(base.CreateResetTask(true), 0d))
                        {
                            deviceReset = true;
                        }
                    }
                }
                result = DriverMonitor.IsDriverAvailable();
                driverAvailable = result;
            }
            return result;
        }
        
        /// <summary>
        /// Cancellation is checked after each blocking step so a cancelled task never goes on to
        /// pairing.
        /// </summary>
        protected override bool Attach(DeviceTask task, AttachMode mode, AttachOptions options)
        {
            if (task.IsCancelled)
            {
                return false;
            }
            bool nodeReady = base.WaitForDeviceNode(task, -1);
            if (task.IsCancelled)
            {
                return false;
            }
            SetupDriver(task, false);
            if (task.IsCancelled)
            {
                return false;
            }
            
            bool result = false;
            DeviceMode deviceMode = ConnectionData.DeviceMode;
            // The driver is set up first, but recovery and DFU devices are reported as unsupported
            // and never paired.
            if (deviceMode == DeviceMode.Dfu || deviceMode == DeviceMode.Recovery)
            {
                base.ConnectionState = DeviceConnectionState.UnsupportedMode;
                return false;
            }
            
            int timeout = 30000;
            DeviceNode interfaceNode = ConnectionData.GetInterfaceNode();
            if (interfaceNode != null && interfaceNode.Status == ZALRELIN.Device.DeviceNodeStatus.NoProblem)
            {
                timeout = 30000;
            }
            
            TaskItem waitTask = DriverMonitor.CreateWaitTask(this.mobileDevice.Info, null, null);
            try
            {
            // Ends only on a successful wait or cancellation. Each 30 s timeout reruns driver
            // setup.
            while (!task.IsCancelled && !(result = task.WaitFor(waitTask, timeout, 0d)))
            {
                // A forced service restart is requested only when the interface node is healthy
                // and the driver is complete, yet the device has not appeared. It happens at most
                // once until deviceReset is set, and never while restarts are blocked.
                bool restartService = !task.IsCancelled && !deviceReset && interfaceNode != null
                                      && interfaceNode.Status == ZALRELIN.Device.DeviceNodeStatus.NoProblem
                                      && driverAvailable && driverInfoComplete
                                      && base.ConnectionState != DeviceConnectionState.DriverRestartBlocked;
                bool setupResult = SetupDriver(task, restartService);
            }
            
            if (!task.IsCancelled && result)
            {
                switch (mode)
                {
                case AttachMode.Detect:
                    result = true;
                    break;
                case AttachMode.Pair:
                case AttachMode.PairAndTrust:
                    base.ConnectionState = DeviceConnectionState.Pairing;
                    // Cleared so one reconnect attempt is allowed again during this pairing round.
                    deviceReset = false;
                    result = false;
                    // Retries pairing until it validates, the task stops, or the device
                    // disconnects.
                    while (!result && task.IsActive && this.mobileDevice.IsConnected)
                    {
                        bool isPaired;
                        result = ValidatePairing(task, mode, out isPaired);
                        if (result)
                        {
                            base.ConnectionState = DeviceConnectionState.Connected;
                            bool shown = task.Prompt(StringTable.Get(117), MessageId.Connected);
                            if (!isPaired)
                            {
                                // A device that was not paired before this round may drop off and
                                // return; see WaitForReconnect.
                                result = WaitForReconnect(task, waitTask, options);
                            }
                        }
                    }
                    if (result)
                    {
                        base.ConnectionState = DeviceConnectionState.Connected;
                        task.Prompt(StringTable.Get(117), MessageId.Connected);
                        UpdateDeviceInfo(task);
                        result = CheckJailbrokenDevices();
                    }
                    break;
                }
            }
            
            }
            finally
            {
                ((IDisposable)waitTask).Dispose();
            }
            return result;
        }
        
        /// <summary>
        /// Only for major version 7: waits up to 10 s for the device to drop off, then up to 20 s
        /// for it to return, then 1 s to settle. Other versions return true at once. Operations are
        /// suspended throughout and resumed in the finally block.
        /// </summary>
        private bool WaitForReconnect(DeviceTask task, TaskItem waitTask, AttachOptions options)
        {
            bool result = true;
            base.BeginOperation(SuspendFlags.All);
            try
            {
                if (this.mobileDevice.Info.Version.Major == 7)
                {
                    int start = Environment.TickCount;
                    while (this.mobileDevice.IsConnected && Environment.TickCount - start < 10000)
                    {
                        task.Sleep(1000);
                    }
                    result = task.WaitFor(waitTask, 20000, 0d);
                    if (result)
                    {
                        task.Sleep(1000);
                    }
                }
            }
            finally
            {
                bool ended = base.EndOperation(true);
            }
            return result;
        }
        
        /// <summary>
        /// An existing pair record is validated, otherwise a new pairing is made. The connection is
        /// closed afterwards either way, so the trust check starts from a fresh session.
        /// </summary>
        private bool ValidatePairing(DeviceTask task, AttachMode mode, out bool isPaired)
        {
            isPaired = false;
            if (task.IsCancelled)
            {
                return false;
            }
            
            ErrorCode errorCode;
            if (this.mobileDevice.IsPaired())
            {
                errorCode = this.mobileDevice.ValidatePairing();
                ErrorCode disconnectResult = this.mobileDevice.Disconnect();
            }
            else
            {
                errorCode = this.mobileDevice.Pair();
                ErrorCode disconnectResult = this.mobileDevice.Disconnect();
            }
            if (task.IsCancelled)
            {
                return false;
            }
            
            isPaired = errorCode == ErrorCode.Success;
            bool result = isPaired;
            // The trust check runs only for PairAndTrust.
            if (result && mode == AttachMode.PairAndTrust)
            {
                errorCode = CheckTrust(task);
                switch (errorCode)
                {
                case ErrorCode.PairingDialogResponsePending:
                    result = false;
                    if (!deviceReset)
                    {
                        // An unanswered trust dialog triggers at most one device reconnect per
                        // round. On failure the reconnect prompt is shown once.
                        deviceReset = ReconnectDevice(task, true);
                        if (!deviceReset)
                        {
                            base.ConnectionState = DeviceConnectionState.ReconnectFailed;
                            if (base.LastPrompt != UserPrompt.Reconnect)
                            {
                                task.Prompt(StringTable.Get(149), MessageId.Reconnect);
                            }
                        }
                    }
                    break;
                case ErrorCode.UserDeniedPairing:
                    // Removes the refused pair record so the next attempt pairs from scratch.
                    ErrorCode unpairResult = this.mobileDevice.Unpair();
                    result = false;
                    break;
                case ErrorCode.PasswordProtected:
                case ErrorCode.DeviceLocked:
                    result = false;
                    base.ConnectionState = DeviceConnectionState.PasscodeLocked;
                    if (base.LastPrompt != UserPrompt.Passcode)
                    {
                        bool shown = task.Prompt(StringTable.Get(128), MessageId.Passcode);
                    }
                    // Blocks until the device is unlocked or the task ends.
                    result = WaitForUnlock(task, mode, -1);
                    break;
                case ErrorCode.SessionInvalidated:
                    this.mobileDevice.Disconnect();
                    // Mapped to UndefinedError so HandleConnectError treats it as a session-ending
                    // error.
                    errorCode = ErrorCode.UndefinedError;
                    result = false;
                    break;
                }
            }
            
            if (!result)
            {
                HandleConnectError(task, errorCode);
                // Any failure falls through to retrying a lockdown session until it starts or the
                // task ends.
                result = RetryConnect(task, mode, -1);
            }
            return result;
        }
        
        /// <summary>
        /// Major version 7 and later are asked through the pairing validation service; earlier
        /// versions count as trusted. Exceptions are logged and rethrown to the caller.
        /// </summary>
        private ErrorCode CheckTrust(DeviceTask task)
        {
            ErrorCode errorCode = ErrorCode.UndefinedError;
            if (this.mobileDevice.Info.Version.Major >= 7)
            {
                try
                {
                    using (ServiceClient client = new ServiceClient(this.mobileDevice, ServiceNames.PairingValidation))
                    {
                        errorCode = client.StartService(true, false);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(StringTable.Get(170), ex);
                    throw;
                }
            }
            else
            {
                errorCode = ErrorCode.Success;
            }
            return errorCode;
        }
        
        /// <summary>
        /// Polls trust every 250 ms until success or the task ends. The passcode prompt is not
        /// repeated while it is still the last one shown.
        /// </summary>
        private bool WaitForUnlock(DeviceTask task, AttachMode mode, int timeout)
        {
            bool result = false;
            while (!result && task.IsActive)
            {
                ErrorCode errorCode = CheckTrust(task);
                if (errorCode == ErrorCode.PasswordProtected)
                {
                    base.ConnectionState = DeviceConnectionState.PasscodeLocked;
                    if (base.LastPrompt != UserPrompt.Passcode)
                    {
                        bool shown = task.Prompt(StringTable.Get(128), MessageId.Passcode);
                    }
                }
                result = errorCode == ErrorCode.Success;
                task.Sleep(250);
            }
            return result;
        }
        
        /// <summary>
        /// Exceptions from a session attempt are logged and the attempt repeated, so only success
        /// or task end leaves the loop.
        /// </summary>
        private bool RetryConnect(DeviceTask task, AttachMode mode, int timeout)
        {
            bool result = false;
            while (!result && task.IsActive)
            {
                try
                {
                    ErrorCode errorCode = StartLockdownSession(task, mode);
                    result = errorCode == ErrorCode.Success;
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
            return result;
        }
        
        /// <summary>
        /// Retries every 250 ms and stops early on errors HandleConnectError marks as final. A
        /// disconnected device gives UndefinedError after a 10 ms pause, so the caller keeps
        /// polling.
        /// </summary>
        private ErrorCode StartLockdownSession(DeviceTask task, AttachMode mode)
        {
            ErrorCode errorCode = ErrorCode.UndefinedError;
            if (this.mobileDevice.IsConnected)
            {
                using (LockdownSession session = new LockdownSession(this.mobileDevice.Info))
                {
                    while (errorCode != ErrorCode.Success && task.IsActive)
                    {
                        errorCode = session.Client.StartSession();
                        if (HandleConnectError(task, errorCode))
                        {
                            return errorCode;
                        }
                        task.Sleep(250);
                    }
                }
            }
            else
            {
                task.Sleep(10);
            }
            return errorCode;
        }
        
        /// <summary>
        /// Returns true when the current session attempt should stop: transport errors and unlisted
        /// codes. User-actionable states show their prompt once and return false so retries
        /// continue. Timeout and mux errors trigger one device reconnect.
        /// </summary>
        private bool HandleConnectError(DeviceTask task, ErrorCode errorCode)
        {
            bool result = false;
            switch (errorCode)
            {
            case ErrorCode.ReadError:
            case ErrorCode.WriteError:
            case ErrorCode.NotConnected:
                result = true;
                break;
            case ErrorCode.PairingProhibited:
                base.ConnectionState = DeviceConnectionState.PairingRefused;
                bool shown = task.Prompt(StringTable.Get(225), MessageId.PairingRefused);
                break;
            case ErrorCode.PairingNotTrusted:
            case ErrorCode.MissingPairRecord:
            case ErrorCode.UserDeniedPairing:
                base.ConnectionState = DeviceConnectionState.TrustRequired;
                if (base.LastPrompt != UserPrompt.Trust)
                {
                    task.Prompt(StringTable.Get(254), MessageId.Trust);
                }
                break;
            case ErrorCode.PasswordProtected:
            case ErrorCode.DeviceLocked:
                base.ConnectionState = DeviceConnectionState.PasscodeLocked;
                if (base.LastPrompt != UserPrompt.Passcode)
                {
                    task.Prompt(StringTable.Get(128), MessageId.Passcode);
                }
                break;
            case ErrorCode.TimeOut:
            case ErrorCode.MuxError:
                if (!deviceReset)
                {
                    deviceReset = ReconnectDevice(task, true);
                    if (!deviceReset)
                    {
                        base.ConnectionState = DeviceConnectionState.ReconnectFailed;
                        if (base.LastPrompt != UserPrompt.Reconnect)
                        {
                            task.Prompt(StringTable.Get(149), MessageId.Reconnect);
                        }
                        return result;
                    }
                }
                break;
            default:
                result = true;
                break;
            }
            return result;
        }
        
        /// <summary>
        /// A null task is allowed for updates raised by connection events. Empty product type or
        /// serial values never overwrite known ones. The updates are bracketed so they arrive as
        /// one change, and EndUpdate runs even on failure.
        /// </summary>
        private void UpdateDeviceInfo(DeviceTask task)
        {
            if (task == null || task.IsActive)
            {
                DeviceInfo info = this.mobileDevice.Info;
                ConnectionData.BeginUpdate();
                try
                {
                    string mobileDeviceProductType = info.ProductType;
                    if (!string.IsNullOrEmpty(mobileDeviceProductType))
                    {
                        ConnectionData.ProductType = mobileDeviceProductType;
                    }
                    
                    string mobileDeviceSerialNumber = this.mobileDevice.Info.SerialNumber;
                    if (!string.IsNullOrEmpty(mobileDeviceSerialNumber))
                    {
                        ConnectionData.SerialNumber = mobileDeviceSerialNumber;
                    }
                    
                    ConnectionData.MarketingName = info.GetMarketingName(ConnectionData.HardwareModel);
                    ConnectionData.ProductVersion = info.Version;
                    
                    bool result = CheckJailbrokenDevices();
                }
                finally
                {
                    ConnectionData.EndUpdate();
                }
            }
        }
        
        protected override bool Reconnect(DeviceTask task, object state)
        {
            return ReconnectDevice(task, true);
        }
        
        /// <summary>
        /// Tries the primary service name first, then the alternate. serviceStarted is set by the
        /// start task.
        /// </summary>
        private bool StartDriverService(DeviceTask task, out bool serviceStarted)
        {
            bool result = false;
            serviceStarted = false;
            if (TryGetAMD(amdServiceName))
            {
                result = task.Execute(ServiceManagementTools.CreateStartServiceTask(amdServiceName, ref serviceStarted), 0d);
            }
            if (!result)
            {
                if (TryGetAMD(amwsServiceName))
                {
                    result = task.Execute(ServiceManagementTools.CreateStartServiceTask(amwsServiceName, ref serviceStarted), 0d);
                }
            }
            return result;
        }
        
        /// <summary>
        /// Same order as StartDriverService: primary name first, then the alternate.
        /// </summary>
        private bool RestartDriverService(DeviceTask task)
        {
            bool result = false;
            bool restarted = false;
            if (TryGetAMD(amdServiceName))
            {
                result = task.Execute(ServiceManagementTools.CreateRestartServiceTask(amdServiceName, ref restarted), 0d);
            }
            if (!result)
            {
                if (TryGetAMD(amwsServiceName))
                {
                    result = task.Execute(ServiceManagementTools.CreateRestartServiceTask(amwsServiceName, ref restarted), 0d);
                }
            }
            return result;
        }
        
        protected override bool Release(DeviceTask task, object state)
        {
            // A null device skips the disconnect, but the base release still runs.
            MobileDevice device = this.mobileDevice;
            if (device != null)
            {
                ErrorCode disconnectResult = device.Disconnect();
            }
            return base.Release(task, state);
        }
        
        private void RefreshPairing()
        {
            this.mobileDevice.ValidatePairing();
        }
        
        protected override bool Detach(DeviceTask task, DetachReason reason)
        {
            bool result = base.Detach(task, reason);
            return result;
        }
        
        protected override bool PerformPowerAction(DeviceTask task, PowerAction action)
        {
            // Unsupported actions return false without running a task.
            if (base.IsPowerActionSupported(action))
            {
                Service.PowerActionTask powerTask = new Service.PowerActionTask(this, action);
                return task.Execute(powerTask, 1d);
            }
            return false;
        }
        
        public MobileDevice MobileDevice
        {
            get
            {
                return mobileDevice;
            }
        }
        
        public new MobileConnectionData ConnectionData
        {
            get
            {
                return (MobileConnectionData)base.ConnectionData;
            }
        }
        
        public class PowerActionTask : CustomTask
        {
            private Service owner;
            
            private PowerAction action;
            
            public PowerActionTask(Service owner, PowerAction action)
            {
                this.owner = owner;
                this.action = action;
            }
            
            /// <summary>
            /// If the controller refuses the action, the task aborts. Normal-mode devices use
            /// lockdown to enter recovery or a device service to restart. DFU mode throws, and
            /// recovery-mode devices can only be rebooted.
            /// </summary>
            protected override bool Run(object state)
            {
                PropertyDictionary reply = null;
                bool result = false;
                MobileConnectionData connectionData = owner.ConnectionData;
                if (((IDeviceController)owner).CanPerform(action))
                {
                    DeviceMode deviceMode = connectionData.DeviceMode;
                    switch (deviceMode)
                    {
                    case DeviceMode.Normal:
                        MobileDevice device = owner.MobileDevice;
                        if (device.IsConnected)
                        {
                            if (action == PowerAction.EnterRecovery)
                            {
                                using (LockdownSession session = device.Lockdown)
                                {
                                    result = session.Client.EnterRecovery() == ErrorCode.Success;
                                }
                                return result;
                            }
                            if (action == PowerAction.Restart)
                            {
                                using (ServiceClient client = new ServiceClient(device, StringTable.Get(271)))
                                {
                                    if (client.Open())
                                    {
                                        PropertyDictionary request = new PropertyDictionary();
                                        if (action == PowerAction.Restart)
                                        {
                                            request.Add(StringTable.Get(340), StringTable.Get(355));
                                        }
                                        else
                                        {
                                            request.Add(StringTable.Get(340), StringTable.Get(370));
                                        }
                                        result = client.Send(request, PlistFormat.Xml);
                                        if (result)
                                        {
                                            if (client.Receive(ref reply))
                                            {
                                                // Success requires a reply whose status field
                                                // matches the expected value.
                                                result = reply != null && reply.GetString(StringTable.Get(387)) == StringTable.Get(400);
                                            }
                                            if (result)
                                            {
                                                bool detached = ((IDeviceController)owner).Detach(this, DetachReason.Restart);
                                            }
                                            if (action == PowerAction.Restart)
                                            {
                                                int elapsed = 0;
                                                // elapsed counts polls, so 120 × 500 ms gives up
                                                // about 60 s for the device to drop off.
                                                while (!IsCancelled && device.IsConnected && elapsed < 120)
                                                {
                                                    Sleep(500);
                                                    elapsed++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case DeviceMode.Dfu:
                        throw new ConnectionException(StringTable.Get(415), 0);
                    case DeviceMode.Recovery:
                        if (action == PowerAction.Restart)
                        {
                            string devicePath = owner.ConnectionData.UsbNode.DevicePath;
                            RecoveryDevice recoveryDevice = MobileDeviceLibrary.OpenRecoveryDevice(devicePath);
                            if (recoveryDevice != null)
                            {
                                // Auto-boot must be set before the reboot, or the device comes
                                // back up in recovery. The handle is closed whether or not either
                                // call succeeds.
                                result = MobileDeviceLibrary.SetAutoBoot(recoveryDevice, true);
                                if (result)
                                {
                                    result = MobileDeviceLibrary.Reboot(recoveryDevice);
                                }
                                recoveryDevice.Close();
                            }
                        }
                        // In recovery mode, any action other than restart returns false.
                        return result;
                    }
                }
                else
                {
                    Abort();
                }
                return result;
            }
        }
    } // Service
} // IOSConnection
