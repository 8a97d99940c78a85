using System.Threading;

namespace IOSConnection
{
    /// <summary>
    /// What the host knows of a connected device, handed to its connection object: the device's
    /// descriptor as the bus gave it (the connection's RYD.ZD), its USB node, the node of the
    /// driver's service, and an event set each time the node changes.
    /// </summary>
    internal class ConnectionData : A.FFE
    {
        private readonly UsbDeviceNode usbNode;
        private readonly AutoResetEvent nodeChanged = new AutoResetEvent(false);

        public ConnectionData(A.DGE phone)
            : base(phone.WC, phone.IC, phone.GU, phone.LU, phone.MU, phone.JU, phone.DR, string.Empty, string.Empty, false)
        {
            this.usbNode = new UsbDeviceNode(phone.WC);
        }

        public UsbDeviceNode UsbNode
        {
            get { return this.usbNode; }
        }

        public WaitHandle NodeChangedEvent
        {
            get { return this.nodeChanged; }
        }

        /// <summary>The node the driver's service serves the device on: the device's own USB node.</summary>
        public DeviceNode GetServiceNode()
        {
            return this.usbNode;
        }

        internal void OnNodeChanged()
        {
            this.nodeChanged.Set();
        }

        protected override void ZP(bool disposing)
        {
            if (disposing)
            {
                this.nodeChanged.Close();
            }
        }
    }
}
