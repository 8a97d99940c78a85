namespace A
{
    using System;
    using System.Collections.Generic;
    using IOSConnection;

    /// <summary>
    /// The connection of an iOS phone as its libraries use it (IDeviceConnection, the library's QYF):
    /// sessions with the phone and its services' values (the phone's driver library, which its
    /// connection object holds), its file system (the phone's disk) and its media database (Info),
    /// a PureMP media device on that disk.
    /// </summary>
    internal sealed class MobileDeviceConnection : IDeviceConnection
    {
        /// <summary>
        /// The database version of the phone's library. IPodDevice keeps an artwork database only
        /// for other versions than 128 to 133; the phone's library is one without (an artwork
        /// database would be a COM object, which Mono could not release).
        /// </summary>
        private const int LibraryVersion = 128;

        private readonly Service connection;
        private readonly PhoneDisk disk;
        private readonly DZF database;
        private LockdownSession session;
        private IntPtr handle;
        private string displayName;
        private ILJ main;

        public MobileDeviceConnection(Service connection, PhoneDisk disk, DGE phone)
        {
            this.connection = connection;
            this.disk = disk;
            this.displayName = phone.IC;
            PureMP.DeviceContext context = new PureMP.DeviceContext();
            context.FileManager = disk;
            context.RootPath = disk.Root;
            context.DBVersion = LibraryVersion;
            context.ProductSN = phone.GU;
            context.DeviceType = phone.MU;
            context.DeviceUUID = phone.GU;
            this.database = new DZF(new PureMP.IPodDevice(context), disk, this);
        }

        private MobileDevice Device
        {
            get { return this.connection.MobileDevice; }
        }

        public void Attach(IntPtr handle)
        {
            this.handle = handle;
        }

        public bool Connect()
        {
            return this.Device.IsConnected;
        }

        public bool StartSession()
        {
            this.StopSession();
            this.session = new LockdownSession(this.Device.Info);
            return this.session.Client.StartSession() == ErrorCode.Success;
        }

        public void StopSession()
        {
            if (this.session != null)
            {
                this.session.Dispose();
                this.session = null;
            }
        }

        public void Disconnect()
        {
            this.StopSession();
            this.Device.Disconnect();
        }

        /// <summary>The values of a service (a domain of the phone's values); null when the phone gives none.</summary>
        public ILJ OpenService(string name)
        {
            LockdownSession values = this.session ?? this.Device.Lockdown;
            PropertyDictionary found = values.Client.GetValues(name);
            if (found == null)
            {
                return null;
            }
            List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
            foreach (string key in found.Keys)
            {
                pairs.Add(new KeyValuePair<string, string>(key, found.GetString(key)));
            }
            return new ILJ(pairs);
        }

        /// <summary>Reads the phone's own values anew.</summary>
        public void Refresh()
        {
            this.main = this.OpenService(null);
        }

        public string DeviceName
        {
            get { return this.Value("name"); }
        }

        public string SerialNumber
        {
            get { return this.Device.Info.SerialNumber; }
        }

        public string DisplayName
        {
            get { return this.displayName; }
            set { this.displayName = value; }
        }

        public string ProductType
        {
            get { return this.Device.Info.ProductType; }
        }

        public string ModelNumber
        {
            get { return this.Value("model"); }
        }

        public string DeviceClass
        {
            get { return this.Family.ToString(); }
        }

        public int ProductId
        {
            get { return this.connection.ConnectionData.UsbNode.ProductId; }
        }

        public int FamilyId
        {
            get { return (int)this.Family; }
        }

        public string FirmwareVersion
        {
            get { return this.Device.Info.Version.ToString(); }
        }

        public Version OsVersion
        {
            get { return this.Device.Info.Version; }
        }

        public bool IsPaired
        {
            get { return this.Device.IsPaired(); }
        }

        public string UniqueId
        {
            get { return this.SerialNumber; }
        }

        public string BuildVersion
        {
            get { return this.Value("build"); }
        }

        public string HardwareModel
        {
            get { return this.connection.ConnectionData.HardwareModel; }
        }

        public IDeviceFileSystem FileSystem
        {
            get { return this.disk; }
        }

        public DZF Info
        {
            get { return this.database; }
        }

        public ILJ MainService
        {
            get { return this.main ?? (this.main = this.OpenService(null)); }
        }

        /// <summary>The family of the phones this plug-in serves.</summary>
        public DeviceFamily Family
        {
            get { return DeviceFamily.IPhone; }
        }

        public void Dispose()
        {
            this.StopSession();
            this.database.Dispose();
        }

        private string Value(string name)
        {
            ILJ values = this.MainService;
            return values == null ? string.Empty : values[name] ?? string.Empty;
        }
    }
}
