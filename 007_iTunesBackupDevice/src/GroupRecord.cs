using System.Collections.Generic;
using A;

namespace iTunesBackupDevice
{
    /// <summary>
    /// A group of the device database: its name, row, store and account, and the row IDs of its
    /// members in its anchor. A new group is added; Commit accepts it.
    /// </summary>
    internal class GroupRecord : VVD<WVD>
    {
        public GroupRecord(IOSDeviceDB deviceDB, string name)
        {
            DeviceDB = deviceDB;
            Name = name;
        }

        public IOSDeviceDB DeviceDB { get; private set; }

        public GroupAnchor Anchor { get; } = new GroupAnchor();

        public string Name { get; set; }

        public int RowID { get; set; }

        public int StoreID { get; set; }

        public string AccountName { get; set; }

        public string AccountType { get; set; }

        public int MemberCount { get; set; }

        public void Commit()
        {
            YQ();
        }

        internal class GroupAnchor : RecordAnchor
        {
            public List<string> members = new List<string>();
        }
    }
}
