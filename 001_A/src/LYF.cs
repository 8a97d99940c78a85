namespace A
{
    using System;
    using System.Drawing;
    using System.IO;
    using IOSConnection;

    /// <summary>
    /// An iOS phone (readable IosDevice), as the device manager makes it of a phone of the platform
    /// iOS: its connection (AC) is 004's connection object, its info (NC), its device connection with
    /// the media database (PC), its disk (MC); its music library (PB, SCG), its other media (LBG) and
    /// its storage figures (YB, BDG). It is the phone 003_A's wipe works on (UF): the wipe's storage
    /// step empties its media library (UF.PC). Around a copy (MMH) its database keeps the changes in
    /// its temporary files (a batch) and writes them to the phone at the end. The phone serves no
    /// apps, contacts, messages, call log or folders of its own here, and starts no restore.
    /// </summary>
    internal class LYF : UF, MMH
    {
        private readonly Service connection;
        private readonly PhoneDisk disk;
        private readonly MobileDeviceConnection deviceConnection;
        private readonly IosDeviceInfo info;
        private readonly SCG music;
        private readonly LBG media;
        private readonly BDG storage;

        public LYF(DGE phone)
        {
            this.disk = new PhoneDisk(phone.WC);
            this.connection = new Service(new MobileConnectionData(phone));
            this.deviceConnection = new MobileDeviceConnection(this.connection, this.disk, phone);
            this.info = new IosDeviceInfo(this, phone);
            IDG actions = new IDG("Actions");
            IDG syncActions = new IDG("Sync");
            this.music = new SCG(this, actions, syncActions);
            this.media = new LBG(this, actions, syncActions);
            this.storage = new BDG(this, actions);
        }

        public Service AC
        {
            get { return this.connection; }
        }

        RYD LMH.AC
        {
            get { return this.connection; }
        }

        public IosDeviceInfo NC
        {
            get { return this.info; }
        }

        HIH LMH.NC
        {
            get { return this.info; }
        }

        WipeDeviceInfo UF.NC
        {
            get { return this.info; }
        }

        public IDeviceConnection PC
        {
            get { return this.deviceConnection; }
        }

        public HMH MC
        {
            get { return this.disk; }
        }

        public SCG PB
        {
            get { return this.music; }
        }

        VNH LMH.PB
        {
            get { return this.music; }
        }

        public LBG Media
        {
            get { return this.media; }
        }

        public BDG YB
        {
            get { return this.storage; }
        }

        EPH LMH.YB
        {
            get { return this.storage; }
        }

        WipeDeviceStorage UF.YB
        {
            get { return null; }
        }

        public bool AB
        {
            get { return true; }
        }

        public NMH GB
        {
            get { return NMH.None; }
        }

        public RJH LB
        {
            get { return null; }
        }

        public CKH SB
        {
            get { return null; }
        }

        public NKH TB
        {
            get { return null; }
        }

        VKH LMH.ZB
        {
            get { return null; }
        }

        WipeDeviceContacts UF.ZB
        {
            get { return null; }
        }

        public GIH WB
        {
            get { return null; }
        }

        public AOH OB
        {
            get { return null; }
        }

        public QNH QB
        {
            get { return null; }
        }

        public JOH NB
        {
            get { return null; }
        }

        public MessageHub Hub
        {
            get { return null; }
        }

        /// <summary>The wipe's storage step: the media library deletes all it holds.</summary>
        MMK UF.PC(BKK callback, object state)
        {
            return this.media.AB(callback, state);
        }

        /// <summary>Before a copy: the database keeps its changes in its temporary files.</summary>
        public void I()
        {
            this.deviceConnection.Info.BeginBatch();
        }

        /// <summary>After a copy: the database writes the changes kept to the phone.</summary>
        public void Z()
        {
            this.deviceConnection.Info.EndBatch();
        }
    }

    /// <summary>
    /// What an iOS phone is (LYF.NC): its platform, system version, names and serial (to which the
    /// wipe's commands go, GU), its build, screen and volumes (XU); loading it (KB) reads the
    /// phone's values anew.
    /// </summary>
    internal class IosDeviceInfo : WipeDeviceInfo, IOSDeviceInfo, QJK
    {
        private readonly LYF device;
        private readonly DGE phone;
        private readonly DeviceVolumes volumes;
        private RJK syncState;
        private int syncVersion;

        public IosDeviceInfo(LYF device, DGE phone)
        {
            this.device = device;
            this.phone = phone;
            this.volumes = new DeviceVolumes(phone.WC);
        }

        public UFE DR
        {
            get { return UFE.iOS; }
        }

        public Version CR
        {
            get { return this.Data.ProductVersion ?? this.device.PC.OsVersion; }
        }

        public string DisplayName
        {
            get { return this.device.PC.DisplayName; }
        }

        public string Manufacturer
        {
            get { return this.phone.LU; }
        }

        public string Model
        {
            get { return this.Data.MarketingName; }
        }

        public string SerialNumber
        {
            get { return this.Data.SerialNumber; }
        }

        /// <summary>The phone's identity where the program counts phones: its serial.</summary>
        public string IMEI
        {
            get { return this.Data.SerialNumber; }
        }

        public string OSVersion
        {
            get { return this.CR.ToString(); }
        }

        public string Carrier
        {
            get { return string.Empty; }
        }

        /// <summary>The phone tells no screen size here.</summary>
        public Size ScreenSize
        {
            get { return Size.Empty; }
        }

        public bool HasRoot
        {
            get { return false; }
        }

        public string GU
        {
            get { return this.phone.GU; }
        }

        public string BuildVersion
        {
            get { return this.device.PC.BuildVersion; }
        }

        public DeviceVolumes XU
        {
            get { return this.volumes; }
        }

        public RJK SyncState
        {
            get { return this.syncState; }
        }

        public int SyncVersion
        {
            get { return this.syncVersion; }
        }

        public SJK PB
        {
            get { return SJK.Pull; }
        }

        /// <summary>Reads the phone's values anew.</summary>
        public MMK KB(BKK callback, object state)
        {
            this.syncState = RJK.I;
            RLK task = new RLK(delegate(RLK self, object argument)
            {
                this.device.PC.Refresh();
                this.syncVersion++;
                this.syncState = RJK.CB;
                return true;
            }, null, callback, state);
            task.FB();
            return task;
        }

        private MobileConnectionData Data
        {
            get { return this.device.AC.ConnectionData; }
        }
    }

    /// <summary>The volumes of a phone's disk (EC).</summary>
    internal class DeviceVolumes
    {
        private readonly string root;

        public DeviceVolumes(string root)
        {
            this.root = root;
        }

        public DriveInfo[] EC
        {
            get { return Directory.Exists(this.root) ? new DriveInfo[] { new DriveInfo(this.root) } : new DriveInfo[0]; }
        }
    }
}
