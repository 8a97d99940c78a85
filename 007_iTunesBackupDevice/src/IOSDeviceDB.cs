using System.Collections.Generic;
using A;
using ZALRELIN.Device;

namespace iTunesBackupDevice
{
    /// <summary>
    /// The data of a backed-up phone as the device holds it: its contacts, groups and accounts,
    /// each list with the status of its load, and the custom labels its values use. DeviceInfo
    /// tells which phone it is and where its databases lie.
    /// </summary>
    internal class IOSDeviceDB
    {
        public IOSDeviceDB(BackupDeviceInfo deviceInfo)
        {
            DeviceInfo = deviceInfo;
            Contacts = new RecordList<ContactRecord>();
            Groups = new RecordList<GroupRecord>();
            Accounts = new AccountList();
            Labels = new LabelList();
        }

        public BackupDeviceInfo DeviceInfo { get; private set; }

        public RecordList<ContactRecord> Contacts { get; private set; }

        public RecordList<GroupRecord> Groups { get; private set; }

        public AccountList Accounts { get; private set; }

        public LabelList Labels { get; private set; }

        /// <summary>A list of records with change tracking and the status of its load.</summary>
        internal class RecordList<T> : DataItemList<T, T> where T : class, XVD
        {
            public RJK Status { get; private set; }

            public void SetStatus(RJK status)
            {
                Status = status;
            }
        }

        internal class AccountList : List<AccountInfo>
        {
            public RJK Status { get; private set; }

            public void SetStatus(RJK status)
            {
                Status = status;
            }
        }

        /// <summary>The custom labels, each once.</summary>
        internal class LabelList : List<string>
        {
            public void Register(string label)
            {
                if (!Contains(label))
                {
                    Add(label);
                }
            }
        }
    }
}
