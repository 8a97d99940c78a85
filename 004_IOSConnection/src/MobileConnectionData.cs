using System;

namespace IOSConnection
{
    /// <summary>
    /// The connection data of a phone on the vendor's driver: its mode, vendor id and the details
    /// its connection object reads from it (product type, serial, marketing name, hardware model,
    /// system version). Updates come between BeginUpdate and EndUpdate, which tells the descriptor's
    /// listeners (Changed) once.
    /// </summary>
    internal class MobileConnectionData : ConnectionData
    {
        private int updating;
        private bool changed;
        private string productType;
        private string serialNumber;
        private string marketingName;
        private Version productVersion;

        public MobileConnectionData(A.DGE phone)
            : base(phone)
        {
            this.serialNumber = phone.GU;
            this.marketingName = phone.MU;
            this.HardwareModel = phone.MU;
        }

        public DeviceMode DeviceMode { get; set; }

        public ulong VendorId { get; set; }

        public string HardwareModel { get; set; }

        public string ProductType
        {
            get { return this.productType; }
            set { this.Set(ref this.productType, value); }
        }

        public string SerialNumber
        {
            get { return this.serialNumber; }
            set { this.Set(ref this.serialNumber, value); }
        }

        public string MarketingName
        {
            get { return this.marketingName; }
            set { this.Set(ref this.marketingName, value); }
        }

        public Version ProductVersion
        {
            get { return this.productVersion; }
            set
            {
                if (!object.Equals(this.productVersion, value))
                {
                    this.productVersion = value;
                    this.Changed();
                }
            }
        }

        /// <summary>The node of the device's interface to the driver: its USB node.</summary>
        public DeviceNode GetInterfaceNode()
        {
            return this.UsbNode;
        }

        public void BeginUpdate()
        {
            this.updating++;
        }

        public void EndUpdate()
        {
            if (this.updating > 0 && --this.updating == 0 && this.changed)
            {
                this.changed = false;
                this.OnChanged();
            }
        }

        private void Set(ref string field, string value)
        {
            if (field != value)
            {
                field = value;
                this.Changed();
            }
        }

        private void Changed()
        {
            if (this.updating > 0)
            {
                this.changed = true;
            }
            else
            {
                this.OnChanged();
            }
        }
    }
}
