using System;
using System.ComponentModel.Design;
using System.Threading;

namespace IOSConnection
{
    /// <summary>
    /// The host side of a device connection plug-in: a plug-in's connection object derives from it
    /// and does the driver setup, the attach, the reconnect, release and detach and the power actions;
    /// this base runs them as tasks for the program and is the program's connection to the phone
    /// (RYD and its events, VYD): the connect task (UB, CZD.Full) sets up the driver and attaches,
    /// pairs and has the phone trust the computer; the state its object sets is the connection's
    /// state (ED), the prompts its tasks show reach the device slot as connect steps (StepChanged);
    /// a connector request (ZB) reconnects, a reboot request (UB, CZD.Reboot) restarts the phone,
    /// each asked of the listeners first (QD). It holds the services that others register on the
    /// connection (a wipe service, for one).
    /// </summary>
    internal abstract class ConnectionObjectBase : A.RYD, A.VYD, IServiceContainer, IServiceProvider, IDisposable, IDeviceController
    {
        private readonly ConnectionData connectionData;
        private readonly ServiceContainer services = new ServiceContainer();
        private readonly object sync = new object();
        private A.ZYD state;
        private A.YYD pairing;
        private A.AZD lost;
        private bool attached;
        private bool initialized;
        private int suspended;
        private DeviceTask detecting;

        protected ConnectionObjectBase(ConnectionData connectionData)
        {
            this.connectionData = connectionData;
        }

        public event A.HZD RD;

        public event A.EZD QD;

        public event EventHandler WD;

        public event EventHandler PD;

        public event A.HZD StateChanged
        {
            add { this.RD += value; }
            remove { this.RD -= value; }
        }

        public event EventHandler Lost
        {
            add { this.WD += value; }
            remove { this.WD -= value; }
        }

        public event EventHandler Initialized;

        public event A.HZD Connecting;

        public event A.ConnectionStepEventHandler StepChanged;

        public ActionStatus ActionStatus { get; private set; }

        public ConnectionData ConnectionData
        {
            get { return this.connectionData; }
        }

        public A.ZYD ConnectionState
        {
            get { return this.state; }
            set { this.state = value; }
        }

        public bool IsAttached
        {
            get { return this.attached; }
        }

        public UserPrompt LastPrompt { get; private set; }

        public bool BD
        {
            get { return this.state == A.ZYD.Connected; }
        }

        public A.ZYD ED
        {
            get { return this.state; }
        }

        public A.AZD FD
        {
            get { return this.lost; }
        }

        public A.YYD GD
        {
            get { return this.pairing; }
        }

        public A.FFE ZD
        {
            get { return this.connectionData; }
        }

        public bool IsInitialized
        {
            get { return this.initialized; }
        }

        public A.PromptPhase Phase { get; set; }

        public abstract DeviceInfoFlags GetInfoFlags();

        /// <summary>Sets up the connection: the device's node is there (a forced reload starts anew).</summary>
        public virtual bool PerformSetup(DeviceTask task, bool forceReload)
        {
            if (forceReload)
            {
                this.ResetState();
            }
            return this.connectionData.UsbNode.Status == ZALRELIN.Device.DeviceNodeStatus.NoProblem;
        }

        protected abstract bool Attach(DeviceTask task, AttachMode mode, AttachOptions options);

        protected virtual bool Reconnect(DeviceTask task, object state)
        {
            return this.ReconnectDevice(task, true);
        }

        /// <summary>Lets the device go: the connection is no longer attached, its device lost.</summary>
        protected virtual bool Release(DeviceTask task, object state)
        {
            this.attached = false;
            this.initialized = false;
            this.lost = A.AZD.Disconnected;
            this.state = A.ZYD.Disconnected;
            this.OnStateChanged(EventArgs.Empty);
            return true;
        }

        /// <summary>Detaches from the device (it is removed or restarts): the connection is lost.</summary>
        protected virtual bool Detach(DeviceTask task, DetachReason reason)
        {
            bool wasAttached = this.attached;
            this.attached = false;
            this.initialized = false;
            this.lost = A.AZD.Disconnected;
            this.state = A.ZYD.Disconnected;
            this.OnStateChanged(EventArgs.Empty);
            return wasAttached;
        }

        /// <summary>A connection object without power actions takes none.</summary>
        protected virtual bool PerformPowerAction(DeviceTask task, PowerAction action)
        {
            return false;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.services.Dispose();
                this.connectionData.Dispose();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Forgets the last prompt and the last action's end, for a new connect.</summary>
        protected void ResetState()
        {
            this.LastPrompt = UserPrompt.None;
            this.ActionStatus = ActionStatus.Success;
            this.lost = A.AZD.None;
        }

        /// <summary>
        /// Tells the listeners of the state; a device gone is lost, an error too. An attached device
        /// that is gone is released first. Nothing is told while suspended.
        /// </summary>
        protected virtual void OnStateChanged(EventArgs e)
        {
            if (this.suspended > 0)
            {
                return;
            }
            if (this.state == A.ZYD.Disconnected && this.attached && this.connectionData.UsbNode.Status != ZALRELIN.Device.DeviceNodeStatus.NoProblem)
            {
                new DeviceTask(this, (task, argument) => this.RunAction(this.Release((DeviceTask)task, argument)), null, null).GE();
                return;
            }
            this.connectionData.OnNodeChanged();
            A.HZD changed = this.RD;
            if (changed != null)
            {
                changed(this, new A.IZD(this.state));
            }
            if (this.state == A.ZYD.Disconnected && this.lost == A.AZD.Disconnected)
            {
                EventHandler gone = this.WD;
                if (gone != null)
                {
                    gone(this, e);
                }
                EventHandler error = this.PD;
                if (error != null)
                {
                    error(this, e);
                }
            }
        }

        /// <summary>A step that restarts the device's USB node; with wait it ends once the node is back.</summary>
        protected TaskItem CreateResetTask(bool wait)
        {
            UsbDeviceNode node = this.connectionData.UsbNode;
            return new DeviceTask(this, (task, argument) => node.Restart(wait) && (!wait || this.WaitForDeviceNode((DeviceTask)task, 30000)), null, null);
        }

        /// <summary>Waits until the device's node is there, at most timeout milliseconds (-1: until the task stops).</summary>
        protected bool WaitForDeviceNode(DeviceTask task, int timeout)
        {
            int end = Environment.TickCount + timeout;
            while (this.connectionData.UsbNode.Status != ZALRELIN.Device.DeviceNodeStatus.NoProblem)
            {
                if (task.IsCancelled || (timeout >= 0 && end - Environment.TickCount <= 0))
                {
                    return false;
                }
                task.Sleep(100);
            }
            return true;
        }

        /// <summary>Suspends telling state changes while an operation runs (a device that drops off and comes back).</summary>
        protected void BeginOperation(SuspendFlags flags)
        {
            if ((flags & SuspendFlags.StateChanges) != 0)
            {
                Interlocked.Increment(ref this.suspended);
            }
        }

        /// <summary>Ends an operation; the last one to end tells the state as it is now (when resume is asked).</summary>
        protected bool EndOperation(bool resume)
        {
            if (Interlocked.Decrement(ref this.suspended) > 0)
            {
                return false;
            }
            this.suspended = 0;
            if (resume)
            {
                this.OnStateChanged(EventArgs.Empty);
            }
            return true;
        }

        /// <summary>A power action needs the device attached, and one the connection knows.</summary>
        protected bool IsPowerActionSupported(PowerAction action)
        {
            return this.attached && Enum.IsDefined(typeof(PowerAction), action);
        }

        /// <summary>Resets the device and, with wait, waits for it to come back.</summary>
        protected bool ReconnectDevice(DeviceTask task, bool wait)
        {
            return task.Execute(this.CreateResetTask(wait), 0d);
        }

        /// <summary>Shows a prompt of a task: the device slot hears the connect step it stands for.</summary>
        internal bool ShowPrompt(string text, MessageId id)
        {
            A.ConnectionStep step;
            switch (id)
            {
                case MessageId.Reconnect:
                    this.LastPrompt = UserPrompt.Reconnect;
                    step = A.ConnectionStep.ReconnectRequired;
                    break;
                case MessageId.Passcode:
                    this.LastPrompt = UserPrompt.Passcode;
                    step = A.ConnectionStep.UnlockRequired;
                    break;
                case MessageId.Trust:
                    this.LastPrompt = UserPrompt.Trust;
                    step = A.ConnectionStep.AuthorizationRequired;
                    break;
                case MessageId.PairingRefused:
                    this.LastPrompt = UserPrompt.None;
                    step = A.ConnectionStep.PermissionRequired;
                    break;
                default:
                    this.LastPrompt = UserPrompt.None;
                    step = A.ConnectionStep.Connected;
                    break;
            }
            Logger.Log(text, LogLevel.Info);
            A.ConnectionStepEventHandler handler = this.StepChanged;
            if (handler == null)
            {
                return false;
            }
            handler(this, new A.ConnectionStepEventArgs(step));
            return true;
        }

        /// <summary>
        /// Connects (CZD.Full): sets up the driver and attaches, pairs with the phone and has it trust
        /// the computer; then tells the state, and that the connection is set up. Reboots (CZD.Reboot)
        /// the phone by the Restart power action.
        /// </summary>
        public A.MMK UB(A.CZD command, IntPtr argument, A.NZD options, A.BKK callback, object state)
        {
            DeviceTask task;
            switch (command)
            {
                case A.CZD.Full:
                    task = new DeviceTask(this, (self, unused) => this.Connect((DeviceTask)self), callback, state);
                    lock (this.sync)
                    {
                        this.detecting = task;
                    }
                    break;
                case A.CZD.Reboot:
                    task = new DeviceTask(this, (self, unused) => this.RunAction(this.PerformPowerAction((DeviceTask)self, PowerAction.Restart)), callback, state);
                    break;
                default:
                    return new A.GMK(false, callback, state);
            }
            task.FB();
            return task;
        }

        /// <summary>A connector request (GZD.DeviceConnector): reconnects the device, unless a listener holds it back.</summary>
        public A.MMK ZB(A.GZD request, A.BKK callback, object state)
        {
            if (!this.Ask(request))
            {
                return new A.GMK(false, callback, state);
            }
            DeviceTask task = new DeviceTask(this, (self, argument) => this.RunAction(this.Reconnect((DeviceTask)self, argument)), callback, state);
            task.FB();
            return task;
        }

        /// <summary>A session request: the connection objects of this host open no sessions (no task).</summary>
        public A.MMK VB(A.BZD request, A.NZD options, A.BKK callback, object state)
        {
            return null;
        }

        /// <summary>Stops the connect that runs (the search for the phone and its prompts).</summary>
        public void CancelDetect()
        {
            DeviceTask task;
            lock (this.sync)
            {
                task = this.detecting;
            }
            if (task != null)
            {
                task.AB();
            }
        }

        bool IDeviceController.CanPerform(PowerAction action)
        {
            return this.IsPowerActionSupported(action) && this.Ask(A.GZD.DeviceConnector);
        }

        bool IDeviceController.Detach(DeviceTask task, DetachReason reason)
        {
            return this.Detach(task, reason);
        }

        private bool Ask(A.GZD request)
        {
            A.FZD e = new A.FZD(request);
            A.EZD asking = this.QD;
            if (asking != null)
            {
                asking(this, e);
            }
            return !e.Cancel;
        }

        private bool RunAction(bool result)
        {
            this.ActionStatus = result ? ActionStatus.Success : ActionStatus.Failed;
            return result;
        }

        private bool Connect(DeviceTask task)
        {
            this.ResetState();
            this.state = A.ZYD.Connecting;
            A.HZD connecting = this.Connecting;
            if (connecting != null)
            {
                connecting(this, new A.IZD(this.state));
            }
            bool result = false;
            try
            {
                result = this.PerformSetup(task, false) && this.Attach(task, AttachMode.PairAndTrust, AttachOptions.None);
            }
            finally
            {
                this.ActionStatus = result ? ActionStatus.Success : (task.IsCancelled ? ActionStatus.Cancelled : ActionStatus.Failed);
                lock (this.sync)
                {
                    if (this.detecting == task)
                    {
                        this.detecting = null;
                    }
                }
                if (!result && this.state == A.ZYD.Connecting)
                {
                    this.state = A.ZYD.Disconnected;
                }
            }
            this.attached = result;
            this.pairing = result ? A.YYD.Trusted : A.YYD.None;
            this.initialized = result;
            this.OnStateChanged(EventArgs.Empty);
            if (result)
            {
                EventHandler done = this.Initialized;
                if (done != null)
                {
                    done(this, EventArgs.Empty);
                }
            }
            return result;
        }

        public object GetService(Type serviceType)
        {
            return this.services.GetService(serviceType);
        }

        public void AddService(Type serviceType, object serviceInstance)
        {
            this.services.AddService(serviceType, serviceInstance);
        }

        public void AddService(Type serviceType, object serviceInstance, bool promote)
        {
            this.services.AddService(serviceType, serviceInstance, promote);
        }

        public void AddService(Type serviceType, ServiceCreatorCallback callback)
        {
            this.services.AddService(serviceType, callback);
        }

        public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote)
        {
            this.services.AddService(serviceType, callback, promote);
        }

        public void RemoveService(Type serviceType)
        {
            this.services.RemoveService(serviceType);
        }

        public void RemoveService(Type serviceType, bool promote)
        {
            this.services.RemoveService(serviceType, promote);
        }
    }
}
