using System;
using System.Drawing;
using System.IO;
using A;

namespace iTunesBackupDevice
{
    /// <summary>
    /// The backed-up phone as its backup describes it (the phone folder's descriptor and system
    /// version), and where the backup's address book databases lie (DBInfo).
    /// </summary>
    internal class BackupDeviceInfo : HIH
    {
        private readonly DGE m_Phone;

        public BackupDeviceInfo(DGE phone, Version version)
        {
            m_Phone = phone;
            CR = version;
            DBInfo = new DBInfo(phone.WC, version);
        }

        public DBInfo DBInfo { get; private set; }

        public UFE DR => m_Phone.DR;
        public Version CR { get; private set; }
        public string DisplayName => m_Phone.IC;
        public string Manufacturer => m_Phone.LU;
        public string Model => m_Phone.MU;
        public string SerialNumber => m_Phone.GU;
        public string OSVersion => CR.ToString();

        // A backup tells no IMEI, carrier, screen or root.
        public string IMEI => string.Empty;
        public string Carrier => string.Empty;
        public Size ScreenSize => Size.Empty;
        public bool HasRoot => false;
    }

    /// <summary>
    /// The address book databases of a backup, by their file names in the backup's folder, and the
    /// system version of the phone that wrote them.
    /// </summary>
    internal class DBInfo
    {
        public static readonly string[] FileNames = { "AddressBook.sqlitedb", "AddressBookImages.sqlitedb", "Accounts3.sqlite" };

        public DBInfo(string folder, Version version)
        {
            AddressBookPath = Path.Combine(folder, FileNames[0]);
            AddressBookImagesPath = Path.Combine(folder, FileNames[1]);
            AccountsPath = Path.Combine(folder, FileNames[2]);
            Version = version;
        }

        public string AddressBookPath { get; set; }

        public string AddressBookImagesPath { get; set; }

        public string AccountsPath { get; set; }

        public Version Version { get; set; }
    }
}
