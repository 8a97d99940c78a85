using System;
using System.IO;
using A;
using Devices;

namespace iTunesBackupDevice
{
    /// <summary>
    /// A backup of a phone's address book as a device: a phone folder of the platform BackedUp that
    /// holds the backup's address book databases (DBInfo). Once made it loads them into its device
    /// database (DB), and again at each reload of its connection, which is always up: a backup
    /// takes no commands or sessions.
    /// </summary>
    internal sealed class BackupDevice : LMH, RYD, VYD
    {
        private readonly DGE m_Phone;
        private readonly BackupDeviceInfo m_Info;

        private BackupDevice(DGE phone, Version version)
        {
            m_Phone = phone;
            m_Info = new BackupDeviceInfo(phone, version);
            DB = new IOSDeviceDB(m_Info);
        }

        public IOSDeviceDB DB { get; private set; }

        /// <summary>The last load started.</summary>
        public MMK Loading { get; private set; }

        /// <summary>
        /// The plug-in's entry: the device of a phone folder that holds the backup's address book
        /// databases, its load started; null when the folder holds none of them.
        /// </summary>
        internal static LMH Open(DGE phone)
        {
            if (!Array.Exists(DBInfo.FileNames, name => File.Exists(Path.Combine(phone.WC, name))))
            {
                return null;
            }

            Version version;
            if (!Version.TryParse(BusDevice.Read(phone.WC)["os"], out version))
            {
                version = new Version();
            }

            BackupDevice device = new BackupDevice(phone, version);
            device.Load(null);
            return device;
        }

        private MMK Load(BKK callback)
        {
            AddressBookSyncProcess load = new AddressBookSyncProcess(DB);
            load.AF += OnLoaded;
            if (callback != null)
            {
                load.AF += callback;
            }

            Loading = load;
            load.FB();
            return load;
        }

        private void OnLoaded(object sender, CKK e)
        {
            if (e.IB == AKK.Success)
            {
                Console.WriteLine("> Backup {0}: {1} contacts, {2} groups and {3} accounts loaded.", m_Info.DisplayName, DB.Contacts.Count, DB.Groups.Count, DB.Accounts.Count);
            }
            else
            {
                Console.WriteLine("> Backup {0}: its address book was not loaded: {1}", m_Info.DisplayName, e.Status);
            }
        }

        public RYD AC => this;
        public HIH NC => m_Info;
        public HMH MC => null;
        public RJH LB => null;
        public CKH SB => null;
        public NKH TB => null;
        public NMH GB => NMH.None;
        public VKH ZB => null;
        public GIH WB => null;
        public bool AB => true;
        public VNH PB => null;
        public AOH OB => null;
        public QNH QB => null;
        public JOH NB => null;
        public EPH YB => null;

        public bool BD => true;
        public ZYD ED => ZYD.Connected;
        public AZD FD => AZD.None;
        public YYD GD => YYD.Backup;
        public FFE ZD => m_Phone;
        public bool IsInitialized => true;
        public PromptPhase Phase { get; set; }

        public MMK UB(CZD command, IntPtr argument, NZD options, BKK callback, object state) => null;

        /// <summary>A reload reads the backup's address book again.</summary>
        MMK RYD.ZB(GZD request, BKK callback, object state) => Load(callback);

        public MMK VB(BZD request, NZD options, BKK callback, object state) => null;

        public void CancelDetect()
        {
        }

        public event HZD RD;
        public event EZD QD;
        public event EventHandler WD;
        public event EventHandler PD;
        public event HZD StateChanged;
        public event EventHandler Lost;
        public event EventHandler Initialized;
        public event HZD Connecting;
        public event ConnectionStepEventHandler StepChanged;
    }
}
